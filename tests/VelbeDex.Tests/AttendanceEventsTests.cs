/*
 * Drives the teacher's attendance and events pages and the student's event-code page through the
 * host, all on the data set Datos builds. Tests log in with the teacher's agenda code 200 or the
 * student's 12345, move with menu, tap, pick and row commands, and then check the screen text, the
 * alerts, the addresses the host was asked to open, and the rows the server holds afterward.
 * Saving is therefore checked at the backend as well as on screen. ConEventoElegido and LeerQR
 * hold the navigation the event tests share.
 */
using Newtonsoft.Json.Linq;
using VelbeDex.Views.Cursos;
using VelbeDex.Views.PlanillaAsistencia;
using Xunit;

namespace VelbeDex.Tests;

/// <summary>
/// Attendance (the teacher loads and sees a class's sheet, opens the groups' WhatsApp links) and
/// events (choose an event, register attendees by their QR, the −4 h clock, the student's code).
/// </summary>
public class AttendanceEventsTests
{
    /// <summary>The sample rows with the teacher's class SIS-201 A: three days (day 1 locked), two students.</summary>
    static Dictionary<string, object[]> Datos()
    {
        // Starts from the sample rows so both the student and the teacher can log in.
        var data = AppSession.SampleData();
        // Links head 150 to teacher 200 for SIS-201 group A. This is the row the class picker
        // shows as "2025-1 PROGRAMACION II (A)".
        data["vt_docentes_jefes_semestre"] = new object[]
        {
            new { agd_jefe = "0000000150", agd_docente = "0000000200", sem_codigo = "2025-1", docente = "CARLOS PEREZ LIMA", mdu_codigo = "1",
                mat_codigo = "SIS-201", mat_descripcion = "PROGRAMACION II", grp_grupo = "A", tur_horario = "19:00-22:00", aul_codigo = "A-101" },
        };
        // The class's three day headers. The day picker shows them as "Día n - " plus the date in
        // day/month/year form.
        data["CabeceraDiasAsistencia"] = new object[]
        {
            new { sem_codigo = "2025-1", mat_codigo = "SIS-201", grp_grupo = "A", dia = 1, fecha = "2025-03-03T00:00:00" },
            new { sem_codigo = "2025-1", mat_codigo = "SIS-201", grp_grupo = "A", dia = 2, fecha = "2025-03-05T00:00:00" },
            new { sem_codigo = "2025-1", mat_codigo = "SIS-201", grp_grupo = "A", dia = 3, fecha = "2025-03-07T00:00:00" },
        };
        // The sheet's student rows. A true day shows as P, false as A and null as "-", so day 2
        // starts unmarked for both students.
        data["Asistencia_Alumnos_Web"] = new object[]
        {
            new { id = 1, lin = 1, alm_registro = "0000012345", alm_nombre = "ANA MARIA ROJAS", sem_codigo = "2025-1", mat_codigo = "SIS-201",
                grp_grupo = "A", fs = 0, fj = 0, bq = "", d1 = true, d2 = (bool?)null, d3 = (bool?)null },
            new { id = 2, lin = 2, alm_registro = "0000012346", alm_nombre = "LUIS SUAREZ PAZ", sem_codigo = "2025-1", mat_codigo = "SIS-201",
                grp_grupo = "A", fs = 1, fj = 0, bq = "", d1 = false, d2 = (bool?)null, d3 = (bool?)null },
        };
        // The teacher's lock row for the class: d1 true locks day 1, and d2 and d3 stay open.
        data["Asistencia_Alumnos_Web_Bloqueos"] = new object[]
        {
            new { id = 1, lin = 0, agd_codigoJefe = "0000000150", agd_codigoDocente = "0000000200", alm_registro = "", alm_nombre = "",
                sem_codigo = "2025-1", mat_codigo = "SIS-201", grp_grupo = "A", bq = "", d1 = true, d2 = false, d3 = false },
        };
        // Both groups name teacher 200 in agd_docente. The SIS-202 group has an empty link, and
        // row 1 of lvGrupos turns out to be this one.
        data["vt_alumnos_materias_docentes"] = new object[]
        {
            new { sem_codigo = "2025-1", mdu_codigo = "1", alm_registro = "0000012345", mat_codigo = "SIS-201", mat_descripcion = "PROGRAMACION II",
                grp_grupo = "A", docente = "CARLOS PEREZ LIMA", agd_docente = "0000000200", aul_codigo = "A-101", tur_horario = "19:00-22:00",
                linkwp = "https://chat.whatsapp.com/SIS201GrupoA", mdu_fchInicio = "2025-03-03" },
            new { sem_codigo = "2025-1", mdu_codigo = "2", alm_registro = "0000012345", mat_codigo = "SIS-202", mat_descripcion = "BASE DE DATOS I",
                grp_grupo = "B", docente = "CARLOS PEREZ LIMA", agd_docente = "0000000200", aul_codigo = "A-102", tur_horario = "19:00-22:00",
                linkwp = "", mdu_fchInicio = "2025-04-07" },
        };
        // Two sessions of the same main event. The second, C02, is the one ConEventoElegido picks.
        data["vt_eventos"] = new object[]
        {
            new { gestion = 2025, idEventoPrincipal = "EV01", nombreEventoPrincipal = "SEMANA DE LA INGENIERIA", idConferencia = "C01",
                nombreConferencia = "INTELIGENCIA ARTIFICIAL", idAula = "AUD-1", nombreAula = "AUDITORIO CENTRAL",
                fechaDesde = "2025-05-12T09:00:00", fechaHasta = "2025-05-12T11:00:00" },
            new { gestion = 2025, idEventoPrincipal = "EV01", nombreEventoPrincipal = "SEMANA DE LA INGENIERIA", idConferencia = "C02",
                nombreConferencia = "CIBERSEGURIDAD", idAula = "A-101", nombreAula = "AULA A-101",
                fechaDesde = "2025-05-12T15:00:00", fechaHasta = "2025-05-12T17:00:00" },
        };
        // One earlier check-in by another registration to session C01. Tests that count rows
        // therefore start from one, and the chosen session C02 starts with none.
        data["AsistenciaEventos"] = new object[]
        {
            new { id = 1, fechaTrx = "2025-05-12T09:05:00", agd_estudiante = 4400, alm_registro = "0000012399",
                idEventoPrincipal = "EV01", idAula = "AUD-1", idConferencia = "C01" },
        };
        return data;
    }

    /// <summary>
    /// Reads a label's text on the UI thread. The cast throws if the named element is not a Label.
    /// </summary>
    static string Texto(AppSession app, string nombre) => app.OnUi(() => ((Label)app.Host.TopPage.FindByName(nombre)).Text);

    /// <summary>
    /// Single throws when there is no row or more than one row for the registration, so every use
    /// also checks that the row is unique.
    /// </summary>
    static JToken Fila(AppSession app, string tabla, string registro) =>
        app.Rows(tabla).Single(r => (string)r["alm_registro"] == registro);

    /// <summary>The teacher opens "Mis eventos" (his events page over the events menu) and chooses the second session.</summary>
    static AppSession ConEventoElegido()
    {
        var app = new AppSession(Datos()).Login("200");
        app.Host.Run("menu Mis eventos");
        app.Host.Run("tap Elegir evento");
        // Row 2 of the events list is the second session, C02.
        app.Host.Run("row lvEventos 2");
        return app;
    }

    /// <summary>On the check-in page: "Leer QR" and the camera sees the code.</summary>
    static void LeerQR(AppSession app, string codigo)
    {
        app.Host.Run("tap Leer QR");
        app.Host.Run("scan " + codigo);
    }

    // ---- attendance ----

    [Fact]
    public void A_teacher_marks_a_days_attendance_and_saves_it()
    {
        using var app = new AppSession(Datos()).Login("200");
        app.Host.Run("menu Asistencia");
        app.Host.Run("tap Cargar Asistencia");
        app.Host.Run("tap Carga de Asistencia");
        app.Host.Run("pick pckMateria 2025-1 PROGRAMACION II (A)");
        app.Host.Run("pick pckDia Día 2 - 05/03/2025");
        // Each tap moves an unmarked day on: one tap gives Presente, a second gives Ausente, so
        // row 2 is tapped twice.
        app.Host.Run("row lvAlumnos 1");
        app.Host.Run("row lvAlumnos 2");
        app.Host.Run("row lvAlumnos 2");

        Assert.Equal(new[] { "[1] 1. ANA MARIA ROJAS | Presente", "[2] 2. LUIS SUAREZ PAZ | Ausente" }, app.Listed("lvAlumnos"));
        app.Host.Run("tap Guardar");
        // Day 2 is not locked, so saving goes through.
        Assert.Equal("Asistencia del día 2 guardada", app.Host.PendingAlert.Message);
        // The server's rows now hold day 2 as true and false, so saving writes through to the
        // backend.
        Assert.True((bool)Fila(app, "Asistencia_Alumnos_Web", "0000012345")["d2"]);
        Assert.False((bool)Fila(app, "Asistencia_Alumnos_Web", "0000012346")["d2"]);
        // The saved row keeps its subject code: the update does not blank the other columns.
        Assert.Equal("SIS-201", (string)Fila(app, "Asistencia_Alumnos_Web", "0000012346")["mat_codigo"]);
    }

    [Fact]
    public void A_teacher_sees_the_sheet_of_a_class()
    {
        using var app = new AppSession(Datos()).Login("200");
        app.Host.Run("menu Asistencia");
        app.Host.Run("tap Ver Planilla");
        app.Host.Run("pick pckMateria 2025-1 PROGRAMACION II (A)");

        Assert.IsType<PlanillaAsistencia>(app.Host.TopPage);
        // The sheet reads day 1 from the stored values (P for true, A for false) and "-" for the
        // unset days 2 and 3.
        Assert.Equal(new[] { "[1] 1. ANA MARIA ROJAS | 1:P 2:- 3:-", "[2] 2. LUIS SUAREZ PAZ | 1:A 2:- 3:-" }, app.Listed("lvAlumnos"));
    }

    [Fact]
    public void A_teacher_opens_a_groups_whatsapp_link()
    {
        using var app = new AppSession(Datos()).Login("200");
        app.Host.Run("menu Asistencia");
        app.Host.Run("menu • Cargar Asistencia");
        app.Host.Run("tap Enlaces de WhatsApp");
        // Row 2 is the SIS-201 group, the one with a link.
        app.Host.Run("row lvGrupos 2");

        Assert.Equal(new[] { "https://chat.whatsapp.com/SIS201GrupoA" }, app.Host.OpenedAddresses);
    }

    [Fact]
    public void The_attendance_menu_shows_its_sub_items_and_each_opens_its_page()
    {
        using var app = new AppSession(Datos()).Login("200");
        // Before "Asistencia" is opened, its sub-items are not in the flyout.
        Assert.DoesNotContain("• Ver Planilla", app.Host.Show());

        app.Host.Run("menu Asistencia");
        Assert.IsType<MenuAsistenciaPage>(app.Host.TopPage);
        app.Host.Run("menu • Cargar Asistencia");
        Assert.IsType<MenuAsistencia>(app.Host.TopPage);
        app.Host.Run("menu • Ver Planilla");
        Assert.IsType<PlanillaAsistencia>(app.Host.TopPage);
        // The sheet opened from the menu has no "Retornar" toolbar item.
        Assert.DoesNotContain("toolbar: Retornar", app.Host.Show());
    }

    [Fact]
    public void A_locked_day_refuses_a_change()
    {
        using var app = new AppSession(Datos()).Login("200");
        app.Host.Run("menu Asistencia");
        app.Host.Run("tap Ver Planilla");
        app.Host.Run("pick pckMateria 2025-1 PROGRAMACION II (A)");
        // Day 1 is the day the lock row marks.
        app.Host.Run("pick pckDia Día 1 - 03/03/2025");

        Assert.Equal("Día 1 bloqueado: no se puede modificar", Texto(app, "lblEstado"));
        app.Host.Run("row lvAlumnos 1");
        // Even tapping a student is refused on a locked day.
        Assert.Equal("El día 1 está bloqueado", app.Host.PendingAlert.Message);
        app.Host.Answer("Ok");
        app.Host.Run("tap Guardar");
        // Saving is refused as well.
        Assert.Equal("El día 1 está bloqueado", app.Host.PendingAlert.Message);
        // The server still holds day 1 as it was before.
        Assert.True((bool)Fila(app, "Asistencia_Alumnos_Web", "0000012345")["d1"]);
    }

    [Fact]
    public void A_group_without_a_link_says_so_and_opens_nothing()
    {
        using var app = new AppSession(Datos()).Login("200");
        app.Host.Run("menu Asistencia");
        app.Host.Run("menu • Cargar Asistencia");
        app.Host.Run("tap Enlaces de WhatsApp");
        // Row 1 is the group whose link is empty.
        app.Host.Run("row lvGrupos 1");

        Assert.Equal("El enlace al grupo de WP no ha sido creado todavía", app.Host.PendingAlert.Message);
        Assert.Empty(app.Host.OpenedAddresses);
    }

    // ---- events ----

    [Fact]
    public void A_teacher_chooses_an_event_and_the_events_page_shows_it()
    {
        using var app = ConEventoElegido();

        Assert.IsType<frmMenuEventos>(app.Host.TopPage);
        // Joins the eight labels in order. The start date and time come out in day/month/year and
        // 24-hour forms.
        Assert.Equal("EV01 SEMANA DE LA INGENIERIA C02 CIBERSEGURIDAD A-101 AULA A-101 12/05/2025 15:00:00",
            string.Join(" ", new[] { "idEvento", "nombreEvento", "idConferencia", "nombreConfencia", "idAula", "nombreAula", "fechaDesde", "horaDesde" }
                .Select(n => Texto(app, n))));
        // one events page, over the events menu of the flyout
        app.Host.Run("back");
        // One step back lands on the events menu, so choosing the event left a single events page
        // on the stack.
        Assert.IsType<MenuPrincipalEventos>(app.Host.TopPage);
    }

    [Fact]
    public void An_evaluator_registers_an_attendee_by_the_qr_code()
    {
        using var app = ConEventoElegido();
        app.Host.Run("tap Registrar...");
        // Zero although a check-in row exists: that row is for session C01, so the count is per
        // chosen session.
        Assert.Equal("Asistentes: 0", Texto(app, "lblAsistentes"));
        // The full ten-digit registration.
        LeerQR(app, "0000012345");

        Assert.IsType<frmEntradaEventos>(app.Host.TopPage);
        Assert.Equal("Asistencia registrada: ANA MARIA ROJAS", Texto(app, "lblResultado"));
        Assert.Equal("Asistentes: 1", Texto(app, "lblAsistentes"));
        var fila = Fila(app, "AsistenciaEventos", "0000012345");
        // The row takes the chosen event, session and classroom. agd_estudiante is the student's
        // agenda code from vt_alumnos, read back as the number 4321.
        Assert.Equal("EV01 C02 A-101 4321", $"{fila["idEventoPrincipal"]} {fila["idConferencia"]} {fila["idAula"]} {fila["agd_estudiante"]}");
    }

    [Fact]
    public void A_second_check_in_of_the_same_student_is_refused()
    {
        using var app = ConEventoElegido();
        app.Host.Run("tap Registrar...");
        // The short code is matched to the padded registration.
        LeerQR(app, "12345");
        LeerQR(app, "12345");

        Assert.Equal("Ya registrado: ANA MARIA ROJAS", Texto(app, "lblResultado"));
        // The second read finds the existing check-in and adds no row.
        Assert.Single(app.Rows("AsistenciaEventos"), r => (string)r["alm_registro"] == "0000012345");
    }

    [Fact]
    public void A_code_that_is_no_student_is_not_recorded()
    {
        using var app = ConEventoElegido();
        app.Host.Run("tap Registrar...");
        LeerQR(app, "99999");

        Assert.Equal("El código leído no corresponde a un estudiante", app.Host.PendingAlert.Message);
        // Only the earlier row of the other registration remains.
        Assert.Single(app.Rows("AsistenciaEventos"));
    }

    [Fact]
    public void Registering_without_a_chosen_event_is_refused()
    {
        using var app = new AppSession(Datos()).Login("200");
        app.Host.Run("menu Mis eventos");
        // No event was chosen on the events page before registering.
        app.Host.Run("tap Registrar...");

        Assert.Equal("Debe elegir un evento", app.Host.PendingAlert.Message);
    }

    [Fact]
    public void The_clock_switch_puts_the_events_clock_four_hours_back()
    {
        using var app = new AppSession(Datos()).Login("200");
        app.Host.Run("menu Mis eventos");
        // Goes back from the events page to the events menu, where the "Hora4" switch is.
        app.Host.Run("back");
        app.Host.Run("tap Hora4");
        try
        {
            var hora = DateTime.ParseExact(Texto(app, "horaActual"), "dd-MM-yyyy HH:mm", null);
            // Allows two minutes before now − 4 h, since the label shows only minutes and time
            // passes between reading the label and the check.
            Assert.InRange(hora, DateTime.Now.AddHours(-4).AddMinutes(-2), DateTime.Now.AddHours(-4));
            // Variables.ev_horaBol is static and outlives this session, so the finally block turns
            // the switch back off for the tests that follow.
            Assert.True(Variables.ev_horaBol);
        }
        finally
        {
            app.Host.Run("tap Hora4");
        }
        Assert.False(Variables.ev_horaBol);
    }

    [Fact]
    public void A_student_sees_the_code_to_present_at_the_event()
    {
        using var app = new AppSession(Datos()).Login("12345");
        app.Host.Run("menu Mis eventos");

        Assert.IsType<frmEstudianteCursosQR>(app.Host.TopPage);
        // The student's code page encodes the padded registration as its QR value.
        Assert.EndsWith("\n  qr qrCodigo: 0000012345", app.Host.Show());
    }
}
