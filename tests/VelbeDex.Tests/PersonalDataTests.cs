/*
 * Drives the app's pages through a scripted host, with text commands such as "menu", "type",
 * "tap", "pick" and "row", and checks what those pages show, which alerts they raise and which
 * rows they write back to the data the session serves. Each test builds its own AppSession, logs
 * in as a student registration or a staff one, and disposes the session at the end. Data() seeds
 * the rows the pages read. Line() and Row() pick single entries out of the rendered screen and the
 * stored table. Tests that switch to student mode or change the server route write to static
 * Variables fields, so those values are shared across tests.
 */
using Newtonsoft.Json.Linq;
using VelbeDex.Views.AvisosYNotificaciones;
using Xunit;

namespace VelbeDex.Tests;

/// <summary>
/// Personal data, acting as a student, the payment plan with its QR, the notices page and the
/// about page, against the server stand-in.
/// </summary>
public class PersonalDataTests
{
    /// <summary>The sample data with the student's monitor rows (the newest is Clave 2) and a fee plan.</summary>
    static Dictionary<string, object[]> Data()
    {
        var data = AppSession.SampleData();
        data["Cnd_MonitorTrx"] = new object[]
        {
            new { Clave = 1, IdCondo = 999, IdCont = 4321, Fecha = "2024-08-01T09:00:00", Descripcion = "IngresoApp",
                Direccion = "Calle Junin 45", Celular = "70000001", Email = "ana@uni.bo" },
            new { Clave = 2, IdCondo = 999, IdCont = 4321, Fecha = "2025-02-10T09:00:00", Descripcion = "IngresoApp",
                Direccion = "Av. Busch 456", Celular = "70000002", Email = "ana.rojas@uni.bo" },
        };
        // Two instalments of the same plan: every code column matches, and only nro_cuota and
        // monto differ.
        data["vt_planesCuotas"] = new object[]
        {
            new { tccp_codigo = "01", sca_codigo = "01", mdl_codigo = "01", nro_cuota = 1, monto = 700.0 },
            new { tccp_codigo = "01", sca_codigo = "01", mdl_codigo = "01", nro_cuota = 2, monto = 650.0 },
        };
        return data;
    }

    /// <summary>
    /// Splits the rendered screen into trimmed lines and returns the one whose text before the
    /// first colon ends with a space and the name. For example, "entry txtNombre: X" gives the
    /// prefix "entry txtNombre", which matches "txtNombre". Single throws if no line or more than
    /// one line matches.
    /// </summary>
    static string Line(AppSession app, string name) =>
        app.Host.Show().Split('\n').Select(l => l.Trim()).Single(l => l.Split(':')[0].EndsWith(" " + name));

    /// <summary>
    /// Throws unless exactly one monitor row has the given Clave.
    /// </summary>
    static JToken Row(AppSession app, int clave) => app.Rows("Cnd_MonitorTrx").Single(r => (int)r["Clave"] == clave);

    [Fact]
    public void A_student_sees_and_updates_the_personal_data()
    {
        using var app = new AppSession(Data()).Login("12345");
        app.Host.Run("menu Datos Personales");
        Assert.Equal("entry txtNombre: ANA MARIA ROJAS", Line(app, "txtNombre"));
        Assert.Equal("entry txtDireccion: Av. Busch 456", Line(app, "txtDireccion"));
        Assert.Equal("entry txtCelular: 70000002", Line(app, "txtCelular"));
        Assert.Equal("entry txtEmail: ana.rojas@uni.bo", Line(app, "txtEmail"));

        // These commands only fill the entries; nothing is stored until Aceptar is tapped.
        app.Host.Run("type txtCelular 76543210");
        app.Host.Run("type txtDireccion Calle Libertad 9");
        app.Host.Run("type txtEmail ana.nueva@mail.com");
        app.Host.Run("tap Aceptar");

        Assert.Equal("Los datos fueron actualizados.", app.Host.PendingAlert.Message);
        app.Host.Answer("OK");
        // The edits overwrite the newest existing row (Clave 2) in place, and Clave 1 is left as
        // it was.
        var fila = Row(app, 2);
        Assert.Equal(("76543210", "ana.nueva@mail.com", "Calle Libertad 9"), ((string)fila["Celular"], (string)fila["Email"], (string)fila["Direccion"]));
        // Besides editing row 2, saving adds exactly one new row tagged ActualizarCelular,
        // carrying the new cellphone and the student's contact and condo ids.
        var nueva = app.Rows("Cnd_MonitorTrx").Single(r => (string)r["Descripcion"] == "ActualizarCelular");
        Assert.Equal(("76543210", 4321, 999), ((string)nueva["Celular"], (int)nueva["IdCont"], (int)nueva["IdCondo"]));
        // After the success alert is answered, the app lands on the notifications list.
        Assert.IsType<Views.Notificaciones.frmListaNotificaciones>(app.Host.TopPage);
    }

    [Fact]
    public void An_email_that_does_not_fit_the_mask_is_not_saved()
    {
        using var app = new AppSession(Data()).Login("12345");
        app.Host.Run("menu Datos Personales");
        app.Host.Run("type txtEmail ana@@uni");
        app.Host.Run("tap Aceptar");
        // Dismisses whatever alert the rejected save raised; only the stored email is checked
        // afterwards.
        app.Host.Answer("OK");

        Assert.Equal("ana.rojas@uni.bo", (string)Row(app, 2)["Email"]);
    }

    [Fact]
    public void A_student_without_a_monitor_row_sees_the_page_with_no_cellphone()
    {
        // Uses the default data, with no monitor rows seeded for this student.
        using var app = new AppSession().Login("12345");
        app.Host.Run("menu Datos Personales");

        Assert.Equal("entry txtNombre: ANA MARIA ROJAS", Line(app, "txtNombre"));
        // The empty cellphone renders as "entry txtCelular: ", and the trailing space is removed
        // by Trim, so the expected line ends at the colon.
        Assert.Equal("entry txtCelular:", Line(app, "txtCelular"));
        Assert.Empty(app.Host.Errors);
    }

    [Fact]
    public void A_server_that_cannot_be_reached_is_reported_on_the_page()
    {
        using var app = new AppSession(Data()).Login("12345");
        // The route is changed after login, so the login succeeds and only the page's own load
        // fails.
        VelbeDex.Utiles.Variables.rutaServidor = "http://127.0.0.1:1/";
        app.Host.Run("menu Datos Personales");

        Assert.Equal("Error en la conexión.", app.Host.PendingAlert?.Message);
        Assert.Empty(app.Host.Errors);
    }

    [Fact]
    public void Cancel_leaves_the_personal_data_page()
    {
        using var app = new AppSession(Data()).Login("12345");
        app.Host.Run("menu Datos Personales");
        app.Host.Run("tap Cancelar");

        Assert.IsType<Views.Notificaciones.frmListaNotificaciones>(app.Host.TopPage);
    }

    [Fact]
    public void Staff_acts_as_a_student_and_the_academic_pages_show_that_student()
    {
        using var app = new AppSession().Login("200");
        // The finally block resets the static student-mode flag, because otherwise it would carry
        // over to later tests in the same process.
        try
        {
            app.Host.Run("menu Cambiar a Estudiante");
            app.Host.Run("type txtRegistro 12345");
            app.Host.Run("tap Buscar");
            Assert.Equal("label txtNombre: ANA MARIA ROJAS", Line(app, "txtNombre"));
            // The agenda value is the contact id padded to ten digits, so 4321 becomes 0000004321.
            Assert.Equal("entry txtAgenda: 0000004321", Line(app, "txtAgenda"));
            Assert.Equal("label txtEstado: REGULAR", Line(app, "txtEstado"));

            app.Host.Run("menu Académicas");
            app.Host.Run("tap Notas");

            // The title carries the chosen student's registration padded to ten digits (12345
            // becomes 0000012345), not the logged-in staff member's.
            Assert.Equal("Notas (0000012345)", app.Host.TopPage.Title);
        }
        finally
        {
            Variables.g_StudentMode = false;
        }
    }

    [Fact]
    public void A_server_that_cannot_be_reached_frees_the_student_search_and_says_so()
    {
        using var app = new AppSession().Login("200");
        app.Host.Run("menu Cambiar a Estudiante");
        VelbeDex.Utiles.Variables.rutaServidor = "http://127.0.0.1:1/";
        app.Host.Run("type txtRegistro 12345");
        app.Host.Run("tap Buscar");

        Assert.Equal("Existe un problema con la conexión a Internet", app.Host.PendingAlert?.Message);
        // No "hud:" line on screen means the progress indicator was removed after the failed
        // search.
        Assert.DoesNotContain("hud:", app.Host.Show());
    }

    [Fact]
    public void An_unknown_registration_says_the_student_does_not_exist()
    {
        using var app = new AppSession().Login("200");
        app.Host.Run("menu Cambiar a Estudiante");
        app.Host.Run("type txtRegistro 99999");
        app.Host.Run("tap Buscar");

        Assert.Equal("Estudiante no existe", app.Host.PendingAlert.Message);
    }

    [Fact]
    public void Clearing_the_card_gives_the_staff_their_own_pages_again()
    {
        using var app = new AppSession().Login("200");
        try
        {
            app.Host.Run("menu Cambiar a Estudiante");
            app.Host.Run("type txtRegistro 12345");
            app.Host.Run("tap Buscar");
            // Limpiar drops the chosen student, so the title below uses the staff registration:
            // 200 padded to 0000000200.
            app.Host.Run("tap Limpiar");
            app.Host.Run("menu Académicas");
            app.Host.Run("tap Notas");

            Assert.Equal("Notas (0000000200)", app.Host.TopPage.Title);
        }
        finally
        {
            Variables.g_StudentMode = false;
        }
    }

    [Fact]
    public void A_student_gets_a_QR_to_pay_an_instalment_of_the_plan()
    {
        using var app = new AppSession(Data()).Login("12345");
        app.Host.Run("menu Plan de Pagos");
        var pantalla = app.Host.Show();
        // Amounts are shown with two decimals: 700.0 becomes "700.00".
        Assert.Contains("[1] Cuota 1 | Bs. 700.00", pantalla);
        Assert.Contains("[2] Cuota 2 | Bs. 650.00", pantalla);

        app.Host.Run("pick pckBanco BNB");
        // Row 2 is the second instalment, so the QR label refers to Cuota 2 and 650.00. StartsWith
        // allows the label to carry more text after that.
        app.Host.Run("row lvCuotas 2");

        Assert.StartsWith("label lblQR: QR BNB - Cuota 2 - Bs. 650.00", Line(app, "lblQR"));
        // The image's visibility is read through OnUi, on the UI thread.
        Assert.True(app.OnUi(() => ((Image)app.Host.TopPage.FindByName("imgQR")).IsVisible));
    }

    [Fact]
    public void An_instalment_needs_a_bank_before_its_QR()
    {
        using var app = new AppSession(Data()).Login("12345");
        app.Host.Run("menu Plan de Pagos");
        // No bank has been picked, so choosing an instalment raises an alert instead of a QR.
        app.Host.Run("row lvCuotas 1");

        Assert.Equal("Elija el banco", app.Host.PendingAlert.Message);
    }

    /// <summary>Nothing in the app opens the notices page: it is pushed as its only caller (frmHorariosFront.ComprobarEstudiante) would.</summary>
    [Fact]
    public void The_notices_page_loads_the_semester_and_opens_the_WhatsApp_contact()
    {
        var data = Data();
        data["app_semestre"] = new object[] { new { id = 2, semestre = "2025-2", deriva = 0, materias = 5, inscrito = 0, reingresante = 0,
            programadoapp = 0, deuda = 1, semestre_encuestas = "2025-2", qr = 1, ipqr = "", ipapp = "", habilitaBMSC = 1 } };
        using var app = new AppSession(data).Login("12345");
        // Pushed modally inside a NavigationPage on the UI thread, then "show" renders it so the
        // page can load the semester.
        app.OnUi(() => Shell.Current.Navigation.PushModalAsync(new NavigationPage(new frmAvisosYNotificaciones())));
        app.Host.Run("show");
        // Root[7..^1] drops the first seven characters and the last one of the session root, and
        // DirIp is expected to equal that trimmed value.
        Assert.Equal(("2025-2", 5, 1, app.Root[7..^1]), (Variables.paramSemestre.semestre, Variables.paramSemestre.materias,
            Variables.paramSemestre.habilitaBMSC, Variables.DirIp));

        app.Host.Run("tap tbWp");

        // Contains checks for an exact entry in the list of opened addresses, so the text query
        // must come right after "text=" with nothing more.
        Assert.Contains("https://wa.me/+15550100000?text=", app.Host.OpenedAddresses);
    }

    [Fact]
    public void About_shows_the_version_and_opens_the_privacy_policy()
    {
        using var app = new AppSession().Login("12345");
        app.Host.Run("menu Acerca de..");
        // The label joins "Versión:" and the app's version string with no space between them.
        Assert.Equal("label nVersion: Versión:" + AppInfo.Current.VersionString, Line(app, "nVersion"));

        app.Host.Run("tap btnPolitica");

        Assert.Contains("https://v3.universidad.example/politicas/privacy-policy.html", app.Host.OpenedAddresses);
    }
}
