/*
 * Logs in through AppSession and reads what the user sees: the shell header and the menu line of
 * the host's screen dump. Header reads the NombrePerfil, NombreCarrera and Registro labels on the
 * UI thread from the current shell. Other tests check the login alerts and a restart with a stored
 * user.
 */
using Xunit;

namespace VelbeDex.Tests;

/// <summary>
/// The start as a user meets it: login, welcome page, the shell with the role's menu.
/// </summary>
public class StartTests
{
    /// <summary>
    /// Single throws if the dump has no menu line or more than one.
    /// </summary>
    static string Menu(AppSession app) =>
        app.Host.Show().Split('\n').Single(l => l.StartsWith("menu:")).Trim();

    static string Header(AppSession app) => app.OnUi(() =>
    {
        var shell = (AppShell)Shell.Current;
        return string.Join(" / ", new[] { "NombrePerfil", "NombreCarrera", "Registro" }
            .Select(n => ((Label)shell.FindByName(n)).Text));
    });

    [Fact]
    public void A_student_logs_in_and_gets_the_students_menu()
    {
        using var app = new AppSession().Login("12345");

        // The registration is padded to ten digits and followed by a role tag: est here, doc for
        // the teacher.
        Assert.Equal("Ana Maria Rojas / Ingenieria De Sistemas / 0000012345 (est)", Header(app));
        Assert.Equal("menu: Notificaciones | Inscripción | Evaluación al Docente | Académicas | Plan de Pagos | " +
                     "Datos Personales | Mis eventos | Acerca de..", Menu(app));
        // The student starts on the notifications list.
        Assert.IsType<Views.Notificaciones.frmListaNotificaciones>(app.Host.TopPage);
    }

    [Fact]
    public void A_teacher_logs_in_with_the_agenda_code_and_gets_the_teachers_menu()
    {
        using var app = new AppSession().Login("200");

        Assert.Equal("Carlos Perez Lima / Ingenieria De Sistemas / 0000000200 (doc)", Header(app));
        // The teacher's menu adds teaching entries and Cambiar a Estudiante, and it has no Datos
        // Personales entry.
        Assert.Equal("menu: Notificaciones | Inscripción | Autoevaluación docente | Visitas en el Aula | Académicas | " +
                     "Asistencia | Plan de Pagos | Cambiar a Estudiante | Mis eventos | Acerca de..", Menu(app));
    }

    [Fact]
    public void An_unknown_code_stays_on_the_login_with_its_message()
    {
        using var app = new AppSession();
        // 999 is not a code in the sample data.
        app.Host.Run("type txtCodigo 999");
        app.Host.Run("tap Ingresar");

        Assert.Equal("Registro o código no existe", app.Host.PendingAlert.Message);
        app.Host.Answer("Ok");
        // After dismissing the alert, the login page is still on top.
        Assert.IsType<Views.Login.frmLogin>(app.Host.TopPage);
    }

    [Fact]
    public void An_empty_code_is_asked_for_again()
    {
        using var app = new AppSession();
        app.Host.Run("tap Ingresar");

        Assert.Equal("Ingrese su registro o código", app.Host.PendingAlert.Message);
    }

    [Fact]
    public void A_stored_user_starts_in_the_shell_without_logging_in_again()
    {
        using var app = new AppSession().Login("12345");
        // Restarts with the stored user, so the window opens straight into the shell instead of
        // the login page.
        app.Restart();

        Assert.IsType<AppShell>(app.OnUi(() => Application.Current.Windows[0].Page));
    }
}
