/*
 * Drives the incident screens through an AppSession whose host takes text commands (tap, pick,
 * type, row). Each test then reads back the alert shown, the server's Cnd_IncidenciasHD rows, the
 * local table and the screen dump. Start seeds condo 999's lookup tables before logging in, so the
 * pickers offer those types, classifications and scopes. Code 12345 logs in as a student and 200
 * as a teacher.
 */
using MauiHost.Platform;
using Newtonsoft.Json.Linq;
using Xunit;

namespace VelbeDex.Tests;

/// <summary>
/// The notifications list and the incident form: reporting an incident, a suggestion or a lost
/// object, and reviewing one, against the server stand-in with the condo's types, classifications
/// and privacy scopes.
/// </summary>
public class IncidentTests
{
    /// <summary>
    /// Replaces the sample data's lookup tables. Types 902 and 903 are used by the title form for
    /// lost objects and suggestions. Subtypes exist only for idTipo 1 and 2.
    /// </summary>
    static AppSession Start(string codigo)
    {
        var data = AppSession.SampleData();
        data["Cnd_TipoIncidencias"] = new object[]
        {
            new { Clave = 1, idTipo = 1, idCondo = 999, Descrip_Tipo = "Infraestructura", estado = 0 },
            new { Clave = 2, idTipo = 2, idCondo = 999, Descrip_Tipo = "Seguridad", estado = 0 },
            new { Clave = 3, idTipo = 902, idCondo = 999, Descrip_Tipo = "Objetos Perdidos", estado = 0 },
            new { Clave = 4, idTipo = 903, idCondo = 999, Descrip_Tipo = "Sugerencias", estado = 0 },
        };
        data["Cnd_SubTipoIncidencias"] = new object[]
        {
            new { Clave = 1, idTipo = 1, idSubTipo = 1, Descrip_SubTipo = "Aulas", idCondo = 999, estado = 0 },
            new { Clave = 2, idTipo = 1, idSubTipo = 2, Descrip_SubTipo = "Baños", idCondo = 999, estado = 0 },
            new { Clave = 3, idTipo = 2, idSubTipo = 3, Descrip_SubTipo = "Robo", idCondo = 999, estado = 0 },
        };
        // Abreviatura is the value a report stores in Publico: picking Privado stores V.
        data["Cnd_ParamCondo"] = new object[]
        {
            new { IdCondominio = 999, Abreviatura = "P", Parametro = "Rol", Valor = "", Descripcion = "Público", Descargado = 0, Clave = 1 },
            new { IdCondominio = 999, Abreviatura = "V", Parametro = "Rol", Valor = "", Descripcion = "Privado", Descargado = 0, Clave = 2 },
        };
        return new AppSession(data).Login(codigo);
    }

    /// <summary>
    /// Opens the new-report choice and answers it with the kind of report: Incidente, Sugerencia or
    /// Objeto perdido.
    /// </summary>
    static void Nuevo(AppSession app, string opcion)
    {
        app.Host.Run("tap Nuevo");
        app.Host.Answer(opcion);
    }

    /// <summary>
    /// Returns the title and message as one string and dismisses the alert, so no alert stays open.
    /// </summary>
    static string Alert(AppSession app)
    {
        var alert = app.Host.PendingAlert;
        app.Host.Answer("Ok");
        return alert.Title + " | " + alert.Message;
    }

    /// <summary>
    /// Reads the local table on the UI thread through Cnd_IncidenciasHDDB.
    /// </summary>
    static List<Cnd_IncidenciasHD> Local(AppSession app) => app.OnUi(() => new Cnd_IncidenciasHDDB().Todos().ToList());

    [Fact]
    public void A_student_reports_an_incident_with_a_photo()
    {
        using var app = Start("12345");
        // The file holds a few arbitrary bytes; Imagen2 must later hold exactly these bytes.
        var foto = Path.GetTempFileName();
        File.WriteAllBytes(foto, new byte[] { 137, 80, 78, 71, 1, 2, 3 });
        Nuevo(app, "Incidente");
        app.Host.Run("pick PckTiposDeIncidencia Seguridad");
        app.Host.Run("pick PckSubTiposDeIncidencia Robo");
        app.Host.Run("type txtDescripcion Me robaron la mochila");
        app.Host.Run("pick Privacidad Privado");
        // The gallery button asks for a file, and the temp path is the answer.
        app.Host.Run("tap btnGaleria");
        app.Host.Answer(foto);
        app.Host.Run("tap Grabar");

        Assert.Equal("Sistema | Seguridad registrado(a)", Alert(app));
        var fila = (JObject)Assert.Single(app.Rows("Cnd_IncidenciasHD"));
        // IdTipo 2 and IdSubTipo 3 come from the seeded Seguridad and Robo rows. The description
        // fills both Titulo and str_aux1, and Publico is V for Privado.
        Assert.Equal((2, 3, "Robo", "Me robaron la mochila", "Me robaron la mochila", "V", 4321),
            ((int)fila["IdTipo"], (int)fila["IdSubTipo"], (string)fila["Descrip_SubTipo"], (string)fila["Titulo"], (string)fila["str_aux1"],
             (string)fila["Publico"], (int)fila["IdCont"]));
        // Imagen2 comes back as a JSON array of numbers, and each number is cast to a byte.
        Assert.Equal(File.ReadAllBytes(foto), fila["Imagen2"].Select(b => (byte)(int)b).ToArray());
        var local = Assert.Single(Local(app));
        // After the send succeeds, the local copy has Token UP and shares str_aux5 with the server
        // row.
        Assert.Equal(("UP", (string)fila["str_aux5"]), (local.Token, local.str_aux5));
        Assert.Contains("Me robaron la mochila | ROBO (Pendiente) | Seguridad", app.Host.Show());
    }

    [Fact]
    public void The_list_shows_my_reports_and_a_tap_opens_one_for_review()
    {
        using var app = Start("12345");
        Nuevo(app, "Sugerencia");
        app.Host.Run("type titulo Biblioteca");
        app.Host.Run("type txtDescripcion Abrir los sabados");
        app.Host.Run("tap Grabar");
        Assert.Equal("Sistema | Sugerencias registrado(a)", Alert(app));

        // Opening list row 1 reloads the saved title and description, and the page shows no Grabar
        // button.
        Assert.Contains("[1] Biblioteca | SUGERENCIA (Pendiente) | Sugerencias", app.Host.Show());
        app.Host.Run("row lstNotificaciones 1");
        var pagina = app.Host.Show();
        Assert.StartsWith("== Sugerencia [IncidenciasNuevasTabPage]", pagina);
        Assert.Contains("editor titulo: Biblioteca", pagina);
        Assert.Contains("editor txtDescripcion: Abrir los sabados", pagina);
        Assert.DoesNotContain("button Grabar", pagina);
    }

    [Fact]
    public void A_teacher_approves_a_reported_lost_object()
    {
        // Code 200 is the teacher, who reviews the report just made.
        using var app = Start("200");
        Nuevo(app, "Objeto perdido");
        app.Host.Run("type titulo Aula 5");
        app.Host.Run("type txtDescripcion Se encontro una calculadora");
        app.Host.Run("tap Grabar");
        Assert.Equal("Sistema | Objetos Perdidos registrado(a)", Alert(app));

        app.Host.Run("row lstNotificaciones 1");
        app.Host.Run("pick Estados Aprobar");
        app.Host.Run("tap Grabar");

        Assert.Equal("Sistema | Actualización registrada", Alert(app));
        var fila = (JObject)Assert.Single(app.Rows("Cnd_IncidenciasHD"));
        Assert.Equal((1, 902, "Se encontro una calculadora"), ((int)fila["Estado"], (int)fila["IdTipo"], (string)fila["str_aux1"]));
        // Approval sets Estado to 1 in both the server row and the local row.
        Assert.Equal(1, Assert.Single(Local(app)).Estado);
        var lista = app.Host.Show();
        Assert.Contains("Aula 5 | OBJETO PERDIDO | Objetos Perdidos", lista);
        // The approved entry loses its '(Pendiente)' mark, and no 'hud:' line remains on screen.
        Assert.DoesNotContain("hud:", lista);
    }

    [Fact]
    public void Offline_a_new_report_is_kept_on_the_phone()
    {
        using var app = Start("12345");
        Nuevo(app, "Sugerencia");
        // Connectivity is cut after the form opens, so only the save runs without a network.
        app.OnUi(() => ((HostConnectivity)Connectivity.Current).NetworkAccess = NetworkAccess.None);
        app.Host.Run("type titulo Cafeteria");
        app.Host.Run("type txtDescripcion Mas mesas");
        app.Host.Run("tap Grabar");

        Assert.Equal("Error de Conectividad | Los datos se registraron en el móvil y seran enviados al restablecerse la conexion a Internet", Alert(app));
        Assert.Empty(app.Rows("Cnd_IncidenciasHD"));
        // Nothing reaches the server. The local row keeps Token STAND instead of UP, and the list
        // still shows it as pending.
        Assert.Equal(("STAND", "Cafeteria"), (Assert.Single(Local(app)).Token, Local(app)[0].Titulo));
        Assert.Contains("Cafeteria | SUGERENCIA (Pendiente)", app.Host.Show());
    }

    [Fact]
    public void The_title_form_asks_for_the_description_and_then_the_title()
    {
        using var app = Start("12345");
        Nuevo(app, "Objeto perdido");
        app.Host.Run("tap Grabar");
        // The description is checked before the title. Each failure sends nothing.
        Assert.Equal("Sistema | Debe ingresar la descripción", Alert(app));
        app.Host.Run("type txtDescripcion Una chaqueta azul");
        app.Host.Run("tap Grabar");
        Assert.Equal("Sistema | Debe ingresar el titulo", Alert(app));

        Assert.Empty(app.Rows("Cnd_IncidenciasHD"));
        // Lines are trimmed before the exact match, so indentation in Show's output doesn't
        // matter.
        Assert.Contains("button Grabar: Aceptar", app.Host.Show().Split('\n').Select(l => l.Trim()));
    }

    [Fact]
    public void The_incident_form_asks_for_type_classification_and_description()
    {
        using var app = Start("12345");
        Nuevo(app, "Incidente");
        app.Host.Run("tap Grabar");
        // The expected messages keep the trailing space that the alerts have.
        Assert.Equal("Sistema | Debe seleccionar Tipo ", Alert(app));
        app.Host.Run("pick PckTiposDeIncidencia Infraestructura");
        // Infraestructura (idTipo 1) narrows the classifications to its two subtypes. Robo belongs
        // to idTipo 2.
        Assert.Contains("picker PckSubTiposDeIncidencia:  [Aulas | Baños]", app.Host.Show());
        app.Host.Run("tap Grabar");
        Assert.Equal("Sistema | Debe seleccionar Clasificacion ", Alert(app));
        app.Host.Run("pick PckSubTiposDeIncidencia Baños");
        app.Host.Run("tap Grabar");
        Assert.Equal("Sistema | Debe ingresar la descripción del incidente", Alert(app));

        Assert.Empty(app.Rows("Cnd_IncidenciasHD"));
    }
}
