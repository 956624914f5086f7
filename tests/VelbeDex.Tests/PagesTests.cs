/*
 * Creates every page type in the app assembly that has a public parameterless constructor and an
 * InitializeComponent method. Each page is created on the UI thread of a logged-in session.
 * Failures are collected rather than stopping the test at the first one. A page fails if
 * construction throws, or if a generated field is still null afterwards.
 */
using System.CodeDom.Compiler;
using System.Reflection;
using Xunit;

namespace VelbeDex.Tests;

public class PagesTests
{
    /// <summary>
    /// Every page built from XAML loads it at run time (types, properties, handlers, resources)
    /// and has each control its code names.
    /// </summary>
    [Fact]
    public void Every_page_loads_its_xaml_and_finds_its_named_controls()
    {
        using var app = new AppSession().Login("12345");
        var paginas = typeof(App).Assembly.GetTypes()
            .Where(t => typeof(Page).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
                        && t.GetMethod("InitializeComponent", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null)
            .ToList();
        var fallos = new List<string>();
        foreach (var tipo in paginas)
        {
            app.OnUi(() =>
            {
                try
                {
                    var pagina = Activator.CreateInstance(tipo);
                    // DeclaredOnly leaves out base-class fields. Fields marked
                    // GeneratedCodeAttribute are the named XAML controls.
                    foreach (var campo in tipo.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                                 .Where(f => f.GetCustomAttribute<GeneratedCodeAttribute>() != null && f.GetValue(pagina) == null))
                        fallos.Add(tipo.Name + "." + campo.Name + " is not found");
                }
                catch (Exception ex)
                {
                    // CreateInstance wraps a constructor's exception, so the inner message is the
                    // one reported.
                    fallos.Add(tipo.Name + ": " + (ex.InnerException ?? ex).Message);
                }
                return 0;
            });
            // Any alert raised while loading is answered with its last choice, or Ok, before the
            // next page is created.
            while (app.Host.PendingAlert != null)
                app.Host.Answer(app.Host.PendingAlert.Choices.LastOrDefault() ?? "Ok");
        }

        // Guards against the filter matching almost nothing, which would let the test pass on too
        // few pages.
        Assert.True(paginas.Count > 30, paginas.Count + " pages");
        Assert.Empty(fallos);
    }
}
