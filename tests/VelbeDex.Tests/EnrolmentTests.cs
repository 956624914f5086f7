/*
 * Runs the enrolment screen from start to finish on an AppSession built from sample data. Each
 * test swaps in its own offer rows, fee plan or term settings, then checks the listed grid rows,
 * the confirmed/unconfirmed badges, the pending alert and the rows the backend received. Helpers
 * build the data (Grupo, Data, Semestre), open the screen (Open) and act on it (Add, Alert,
 * Badges). Each test disposes its own session. The only state shared between tests is the static
 * id counter, plus Variables.g_salir, which one test sets directly.
 */
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VelbeDex.Views.Programacion;
using Xunit;

namespace VelbeDex.Tests;

/// <summary>
/// "Inscripción" as a student uses it: the open semester's offer by module, adding (double tap) and
/// removing (tap) subjects under the enrolment rules, recovering an unfinished selection, reviewing
/// and saving it, and the students who cannot enrol.
/// </summary>
public class EnrolmentTests
{
    /// <summary>
    /// The ten-digit form of the "12345" used at login, matching the zero padding applied to a
    /// numeric registration (12345 becomes 0000012345). Groups with any other registro belong to
    /// another student and must not be listed.
    /// </summary>
    const string Ana = "0000012345";
    /// <summary>
    /// Every Grupo call increments this and nothing resets it, so ids stay distinct across all
    /// tests in the run. The submission test relies on a row's id to address it in the PUT URL.
    /// </summary>
    static int ids;

    /// <summary>A group of the offer (cartelera) for the student in semester 2025-1.</summary>
    static object Grupo(string modulo, string sigla, string materia, string grupo, string turno, string horario, string estado = "OFERTADA",
        string bimodular = "", bool bloque = false, int cant_elec = 2, string deriva = "0", string inscrito = "0", string reingresante = "0",
        int programadoApp = 0, string registro = Ana, string semestre = "2025-1") =>
        new { id = ++ids, mdu_codigo = modulo, mat_codigo = sigla, columna1 = sigla + " " + materia, tur_descripcion = turno, grp_grupo = grupo,
              grp_topeinscritos = 40, grp_nroinscritos = 12, estado, cod_equivalente = "", mat_equivalente = "", alm_registro = registro,
              mdl_codigo = "01", tur_horario = horario, sem_codigo = semestre, mat_anclada = "", bimodular, electiva = bloque ? 1 : 0, cant_elec,
              mdu_fchinicio = "2025-0" + (2 + int.Parse(modulo)) + "-03T00:00:00", mdu_fchfinal = "2025-0" + (3 + int.Parse(modulo)) + "-04T00:00:00",
              deriva, inscrito, reingresante, programadoApp, bloque, mat_descripcion = materia };

    /// <summary>
    /// Replaces only the offer and the fee plan. The student row and the term settings stay as
    /// SampleData gives them, and Semestre or a test edits them when needed.
    /// </summary>
    static Dictionary<string, object[]> Data(params object[] grupos)
    {
        var data = AppSession.SampleData();
        // Rows are stored in the order given. Grid row numbers count the header and each module
        // caption, so in Oferta row 5 is SIS-202 A and row 8 is SIS-301 A.
        data["cartelera"] = grupos;
        // the student's fee plan (tccp 01, sca 01, modality 01): three instalments
        data["vt_planesCuotas"] = Enumerable.Range(1, 3).Select(n => (object)new { tccp_codigo = "01", sca_codigo = "01", mdl_codigo = "01", nro_cuota = n, monto = 700.0 }).ToArray();
        // The screen takes the instalment count from the number of rows returned, so three rows
        // mean three instalments. The review test expects the three subjects' 1,050 to appear as
        // three payments of 350.
        return data;
    }

    /// <summary>
    /// Edits the single term row in place and returns the same dictionary. Only the first
    /// app_semestre row is read when the screen opens, so the edited copy is stored back as the
    /// only row.
    /// </summary>
    static Dictionary<string, object[]> Semestre(Dictionary<string, object[]> data, Action<JObject> cambio)
    {
        // Converting to a JObject lets the caller change fields such as materias or semestre by
        // name, whatever type the sample row had.
        var semestre = JObject.FromObject(data["app_semestre"][0]);
        cambio(semestre);
        data["app_semestre"] = new object[] { semestre };
        return data;
    }

    /// <summary>Logs the student in and opens Inscripción.</summary>
    static AppSession Open(Dictionary<string, object[]> data)
    {
        // Opening goes through the menu after login, so the term read, the student query and the
        // request post all happen before the test body runs.
        var app = new AppSession(data).Login("12345");
        app.Host.Run("menu Inscripción");
        return app;
    }

    /// <summary>The confirmed / unconfirmed counts under the grid.</summary>
    static string Badges(AppSession app)
    {
        // The badges are read from the rendered page text and not from the controls.
        var lines = app.Host.Show().Split('\n');
        // Single throws when no line, or more than one line, names the label, so a missing badge
        // fails the test here.
        string Value(string name) => lines.Single(l => l.Contains("label " + name + ":")).Split(':')[1].Trim();
        // The result reads confirmed/unconfirmed. For Oferta it is "1/1": SIS-301 A is CONFIRMADA
        // and SIS-201 A is SIN CONFIRMAR.
        return Value("bgConfirmadas") + "/" + Value("bgSinConfirmar");
    }

    /// <summary>Double-taps grid row N and answers the question "¿Agregar…?" with Si when it comes.</summary>
    static void Add(AppSession app, int row)
    {
        // row2 is a double tap, which asks to add the group.
        app.Host.Run("row2 sfGrid " + row);
        // The answer is given only when the add question appears. When a rule rejects the group,
        // its alert stays pending for Alert or an assertion to read.
        if (app.Host.PendingAlert?.Message == "¿Agregar la materia a mi Programación?")
            app.Host.Answer("Si");
    }

    static string Alert(AppSession app)
    {
        // Returns null when no alert is pending, which lets tests assert that nothing was asked.
        var message = app.Host.PendingAlert?.Message;
        // The first choice dismisses the alert. In the blocked-student cases, that dismissal leads
        // back to the start page.
        if (message != null)
            app.Host.Answer(app.Host.PendingAlert.Choices[0]);
        return message;
    }

    /// <summary>The sample offer: module 1 (one group already chosen, another offered), module 2 (two subjects).</summary>
    static Dictionary<string, object[]> Oferta() => Data(
        Grupo("1", "SIS-201", "PROGRAMACION II", "A", "NOCHE", "19:00-22:00", estado: "SIN CONFIRMAR"),
        Grupo("1", "SIS-201", "PROGRAMACION II", "B", "MAÑANA", "07:00-10:00"),
        Grupo("2", "SIS-202", "BASE DE DATOS I", "A", "NOCHE", "19:00-22:00"),
        Grupo("2", "MAT-102", "CALCULO II", "A", "TARDE", "14:00-17:00"),
        Grupo("3", "SIS-301", "INGENIERIA DE SOFTWARE I", "A", "NOCHE", "19:00-22:00", estado: "CONFIRMADA"),
        Grupo("2", "SIS-299", "OTRO ALUMNO", "A", "NOCHE", "19:00-22:00", registro: "0000099999"),
        Grupo("1", "SIS-199", "OTRO SEMESTRE", "A", "NOCHE", "19:00-22:00", semestre: "2024-2"));

    [Fact]
    public void Inscripcion_shows_the_offer_of_the_open_semester_by_module_with_the_confirmed_and_unconfirmed_counts()
    {
        using var app = Open(Oferta());

        Assert.IsType<frmProgramacion>(app.Host.TopPage);
        Assert.Equal("Programación (0000012345)", app.Host.TopPage.Title);
        // V is the group's vacancies (40 - 12); Fechas its start
        Assert.Equal(new[] { "[0] M | Materia | Grupo | V | Fechas",
            "[1] Mód:1  Materias: 2", "[2] 1 | SIS-201 PROGRAMACION II | A | 28 | 03-03", "[3] 1 | SIS-201 PROGRAMACION II | B | 28 | 03-03",
            "[4] Mód:2  Materias: 2", "[5] 2 | SIS-202 BASE DE DATOS I | A | 28 | 03-04", "[6] 2 | MAT-102 CALCULO II | A | 28 | 03-04",
            "[7] Mód:3  Materias: 1", "[8] 3 | SIS-301 INGENIERIA DE SOFTWARE I | A | 28 | 03-05" }, app.Listed("sfGrid"));
        // Only the two groups already held by the student are counted; the other student's row and
        // the 2024-2 row are not.
        Assert.Equal("1/1", Badges(app));
        // the confirmed and the unconfirmed group are marked in the offer
        Assert.Equal(new[] { "SIS-201 A", "SIS-301 A" }, app.OnUi(() => ((IEnumerable<frmProgramacion.fa_Cartelera>)((Syncfusion.Maui.DataGrid.SfDataGrid)
            app.Host.TopPage.FindByName("sfGrid")).ItemsSource).Where(f => f.mat_anclada == "X").Select(f => f.mat_codigo + " " + f.grp_grupo).ToArray()));
        // Opening the screen posts one enrolment request, carrying the term read from app_semestre
        // and the padded registration.
        var solicitud = Assert.Single(app.Rows("sol_cartelera"));
        Assert.Equal("2025-1", (string)solicitud["sem_codigo"]);
        Assert.Equal(Ana, (string)solicitud["alm_registro"]);
    }

    [Fact]
    public void A_double_tapped_group_is_added_and_a_tapped_one_removed_and_the_count_follows()
    {
        using var app = Open(Oferta());

        // Row 5 is SIS-202 A in module 2, a free subject and shift, so the add goes through.
        app.Host.Run("row2 sfGrid 5");
        Assert.Equal("¿Agregar la materia a mi Programación?", app.Host.PendingAlert.Message);
        app.Host.Answer("Si");
        // Adding raises only the unconfirmed count, from 1 to 2.
        Assert.Equal("1/2", Badges(app));

        // A single tap asks to remove the group, which brings the count back to 1/1.
        app.Host.Run("row sfGrid 5");
        Assert.Equal("Retirar la materia de mi Programación?", app.Host.PendingAlert.Message);
        app.Host.Answer("Si");
        Assert.Equal("1/1", Badges(app));
    }

    [Fact]
    public void The_selection_is_reviewed_and_saved_one_detail_per_subject_then_the_header()
    {
        using var app = Open(Oferta());
        Add(app, 5);

        // Opens the review with the current selection. Reaching it also stores that selection
        // locally, sorted by module.
        app.Host.Run("tap Confirmadas");
        Assert.IsType<frmResumen0>(app.Host.TopPage);
        // the start dates (culture-formatted text) left out
        Assert.Equal(new[] { "[0] M | Materia | Grupo | V | E", "[1] estado : CONFIRMADA - 1 Items",
            "[2] 3 | SIS-301 INGENIERIA DE SOFTWARE I | A | 28 | X", "[3] estado : SIN CONFIRMAR - 2 Items",
            "[4] 1 | SIS-201 PROGRAMACION II | A | 28 | X", "[5] 2 | SIS-202 BASE DE DATOS I | A | 28 | X" },
            app.Listed("sfGrid").Select(l => string.Join(" | ", l.Split(" | ").Where((c, i) => i != 4))));
        // The column left out of the comparison above holds each chosen group's date as text, and
        // every such row carries a 2025 date.
        Assert.All(app.Listed("sfGrid").Where(l => l.Contains(" X")), l => Assert.Contains("2025", l.Split(" | ")[4]));
        // the fee plan's three instalments share the cost of the three subjects (350 each)
        Assert.Equal(new[] { "350", "350", "350", "1,050" }, app.Listed("sfGridPagos").Skip(1).Select(l => l.Split(" | ").Last()));
        app.Host.Run("tap Guardar");
        // Guardar is asked twice: once on the page, once in the confirmation dialog.
        app.Host.Answer("Guardar");

        Assert.Equal("Programación guardada", app.Host.PendingAlert.Title);
        app.Host.Answer("Ok");
        // orden follows the module sort. SIS-201 in module 1 is 1, SIS-202 in module 2 is 2,
        // SIS-301 in module 3 is 3.
        Assert.Equal(new[] { "SIS-201 1 A 1", "SIS-202 2 A 2", "SIS-301 3 A 3" },
            app.Rows("grupos_detalles").Select(r => $"{r["mat_codigo"]} {r["mdu_codigo"]} {r["grp_grupo"]} {r["orden"]}"));
        // Every detail row carries the open term and the operator value "app".
        Assert.All(app.Rows("grupos_detalles"), r => Assert.Equal("2025-1 app", $"{r["sem_codigo"]} {r["grp_operadorreg"]}"));
        // One header row is written for the whole selection, after the details.
        Assert.Equal("0000012345 2025-1", app.Rows("grupos_detallesHD").Select(r => $"{r["alm_registro"]} {r["sem_codigo"]}").Single());
        // the app starts again at the shell
        Assert.IsType<Views.Notificaciones.frmListaNotificaciones>(app.Host.TopPage);
    }

    [Fact]
    public void An_unfinished_selection_is_offered_again_and_recovered()
    {
        using var app = Open(Oferta());
        Add(app, 5);
        app.Host.Run("tap Confirmadas");
        // The restart happens after the review screen stored the selection, so the stored rows are
        // what the question offers back.
        app.Restart();

        app.Host.Run("menu Inscripción");
        // The expected text ends in a space and must match it exactly.
        Assert.Equal("¿Desea recuperar la última programación realizada? ", app.Host.PendingAlert.Message);
        app.Host.Answer("Recuperar");

        // Recovery restores SIS-202 A as unconfirmed next to the groups the student already held.
        Assert.Equal("1/2", Badges(app));
        app.Host.Run("row sfGrid 5");
        Assert.Equal("Retirar la materia de mi Programación?", Alert(app));
        Assert.Equal("1/1", Badges(app));
        // closing the page leaves the flyout's own page, which asks nothing
        app.Host.Run("back");
        Assert.Null(app.Host.PendingAlert);
    }

    [Fact]
    public void An_unfinished_selection_that_is_cleared_is_not_offered_again()
    {
        using var app = Open(Oferta());
        Add(app, 5);
        app.Host.Run("tap Confirmadas");
        app.Restart();
        app.Host.Run("menu Inscripción");
        // Borrar discards the stored selection. The screen shows only the groups held before, and
        // the next opening asks nothing.
        app.Host.Answer("Borrar");
        Assert.Equal("1/1", Badges(app));

        app.Restart();
        app.Host.Run("menu Inscripción");
        Assert.Null(app.Host.PendingAlert);
    }

    [Fact]
    public void Recovered_subjects_that_were_only_offered_count_as_unconfirmed()
    {
        // None of these groups is confirmed or preselected, so everything the student adds counts
        // as unconfirmed.
        using var app = Open(Data(Grupo("1", "SIS-201", "PROGRAMACION II", "A", "NOCHE", "19:00-22:00"),
            Grupo("2", "SIS-202", "BASE DE DATOS I", "A", "NOCHE", "19:00-22:00"), Grupo("2", "MAT-102", "CALCULO II", "A", "TARDE", "14:00-17:00")));
        // Row 2 is SIS-201 A and row 4 is SIS-202 A.
        Add(app, 2);
        Add(app, 4);
        app.Host.Run("tap Confirmadas");
        app.Restart();
        app.Host.Run("menu Inscripción");
        app.Host.Answer("Recuperar");
        Assert.Equal("0/2", Badges(app));

        // Row 5 is MAT-102 A, the second subject of module 2, in a different shift, so it is
        // accepted.
        Add(app, 5);
        Assert.Equal("0/3", Badges(app));
    }

    [Fact]
    public void A_student_who_submitted_sees_the_enrolment_finished_and_can_show_the_selection()
    {
        using var app = Open(Oferta());
        Add(app, 5);
        app.Host.Run("tap Confirmadas");
        app.Host.Run("tap Guardar");
        app.Host.Answer("Guardar");
        app.Host.Answer("Ok");
        // the backend marks the groups the app submitted
        var fila = app.Rows("cartelera")[0];
        fila["programadoApp"] = 1;
        Assert.True(new HttpClient().PutAsync(app.Root + "RestApi/Api/cartelera/" + fila["id"],
            new StringContent(fila.ToString(Formatting.None), Encoding.UTF8, "application/json")).Result.IsSuccessStatusCode);

        app.Host.Run("menu Inscripción");
        Assert.Equal("PROGRAMACION FINALIZADA", app.Host.PendingAlert.Title);
        app.Host.Answer("Mostrar");

        Assert.IsType<frmResumen0>(app.Host.TopPage);
        Assert.Equal(3, app.Listed("sfGrid").Count(l => l.Contains(" | A | 28 | ")));
        // The selection shown after Mostrar is read-only: the page offers no Guardar.
        Assert.DoesNotContain("Guardar", app.Host.Show());
    }

    [Fact]
    public void A_module_takes_at_most_two_subjects()
    {
        using var app = Open(Data(Grupo("1", "SIS-201", "PROGRAMACION II", "A", "NOCHE", "19:00-22:00"),
            Grupo("1", "SIS-203", "REDES I", "A", "MAÑANA", "07:00-10:00"), Grupo("1", "SIS-204", "ETICA", "A", "TARDE", "14:00-17:00")));
        // Nothing is chosen yet, so both counts start at zero.
        Assert.Equal("0/0", Badges(app));
        Add(app, 2);
        Add(app, 3);

        // Row 4 would be a third subject in module 1.
        app.Host.Run("row2 sfGrid 4");

        Assert.Equal("Ya tiene 2 materias programadas en el Mód. 1", Alert(app));
        Assert.Equal("0/2", Badges(app));
    }

    [Fact]
    public void A_bimodular_subject_counts_twice_and_keeps_its_slot_in_the_next_module()
    {
        using var app = Open(Data(Grupo("1", "SIS-210", "PROYECTO", "A", "NOCHE", "19:00-22:00", bimodular: "2"),
            Grupo("1", "SIS-201", "PROGRAMACION II", "A", "MAÑANA", "07:00-10:00"), Grupo("1", "SIS-203", "REDES I", "A", "TARDE", "14:00-17:00"),
            Grupo("2", "SIS-202", "BASE DE DATOS I", "A", "NOCHE", "19:00-22:00")));
        // Row 2 is the bimodular SIS-210. On its own it already makes the unconfirmed count 2.
        Add(app, 2);
        Assert.Equal("0/2", Badges(app));
        Add(app, 3);

        // Module 1 already holds SIS-210 and SIS-201 (row 3), so SIS-203 is refused.
        app.Host.Run("row2 sfGrid 4");
        Assert.Equal("Tiene programadas 1 Materia Modular y 1 Materia BiModular en el Mód. 1", Alert(app));
        // Row 6 is SIS-202 in module 2, in the same 19:00-22:00 slot as the bimodular SIS-210,
        // which also occupies module 2.
        app.Host.Run("row2 sfGrid 6");
        Assert.Equal("Tiene programada una materia Bimodular en el módulo anterior en el mismo horario.", Alert(app));
        Assert.Equal("0/3", Badges(app));
    }

    [Fact]
    public void A_subject_is_taken_once_in_the_semester()
    {
        using var app = Open(Oferta());

        // Row 3 is group B of SIS-201, whose group A the student already holds, so it is refused.
        app.Host.Run("row2 sfGrid 3");

        Assert.Equal("Ya tiene programada la misma materia en el Semestre.", Alert(app));
        Assert.Equal("1/1", Badges(app));
    }

    [Fact]
    public void Two_subjects_of_a_module_cannot_share_a_shift()
    {
        using var app = Open(Data(Grupo("2", "SIS-202", "BASE DE DATOS I", "A", "NOCHE", "19:00-22:00"),
            Grupo("2", "MAT-102", "CALCULO II", "B", "NOCHE", "19:00-22:00")));
        Add(app, 2);

        // MAT-102 B has the same NOCHE 19:00-22:00 slot as SIS-202 A, already added in module 2.
        app.Host.Run("row2 sfGrid 3");

        Assert.Equal("Ya tiene otra materia en el mismo módulo y horario", Alert(app));
        Assert.Equal("0/1", Badges(app));
    }

    [Fact]
    public void Electives_are_limited_to_the_number_the_offer_allows()
    {
        using var app = Open(Data(Grupo("1", "ELE-101", "ORATORIA", "A", "NOCHE", "19:00-22:00", bloque: true, cant_elec: 1),
            Grupo("2", "ELE-102", "FOTOGRAFIA", "A", "NOCHE", "19:00-22:00", bloque: true, cant_elec: 1)));
        // Row 2 is ELE-101. Both electives allow one elective in total.
        Add(app, 2);
        Assert.Equal("0/1", Badges(app));

        // Row 4 is ELE-102; row 3 is the module 2 caption.
        Add(app, 4);

        Assert.Equal("No puedes programar más de 1 materia(s) electiva(s). El máximo es:1", Alert(app));
        Assert.Equal("0/1", Badges(app));
    }

    [Fact]
    public void A_survey_closed_before_does_not_send_the_student_out_of_enrolment()
    {
        using var app = new AppSession(Oferta()).Login("12345");
        // The cancel buttons on the enrolment page set this same flag, so it starts already true
        // here.
        Variables.g_salir = true;   // what a survey form leaves when it closes

        app.Host.Run("menu Inscripción");

        Assert.IsType<frmProgramacion>(app.Host.TopPage);
    }

    [Fact]
    public void The_semester_limit_counts_the_confirmed_subjects_too()
    {
        // The limit of 3 counts SIS-301 (confirmed), SIS-201 (unconfirmed) and the added SIS-202.
        using var app = Open(Semestre(Oferta(), s => s["materias"] = 3));
        Add(app, 5);
        Assert.Equal("1/2", Badges(app));

        // Row 6, MAT-102, would be the fourth subject, so it is refused and the counts stay 1/2.
        Add(app, 6);

        Assert.Equal("No puede programar más de 3 materias. Para mayor información, favor dirigirse a SAE", Alert(app));
        Assert.Equal("1/2", Badges(app));
    }

    [Fact]
    public void A_confirmed_subject_is_neither_added_again_nor_removed()
    {
        using var app = Open(Oferta());

        // Row 8 is SIS-301 A, which is CONFIRMADA. Adding it again and removing it are both
        // refused.
        app.Host.Run("row2 sfGrid 8");
        Assert.Equal("Materia confirmada", Alert(app));
        app.Host.Run("row sfGrid 8");
        Assert.Equal("No se puede retirar una materia CONFIRMADA.", Alert(app));
        Assert.Equal("1/1", Badges(app));
    }

    [Theory]
    [InlineData("deriva", "Tiene una derivación pendiente. No puede programar materias")]
    [InlineData("inscrito", "Ya tiene programada materias en el semestre. No puede programar materias")]
    [InlineData("reingresante", "Usted es Reingresante. Favor dirigirse a SAE para una mejor atención.")]
    public void A_blocked_student_gets_the_reason_and_goes_back_to_the_start(string marca, string mensaje)
    {
        // Only the flag named by marca is "1" on the offered group, so each case shows its own
        // message.
        using var app = Open(Data(Grupo("1", "SIS-201", "PROGRAMACION II", "A", "NOCHE", "19:00-22:00",
            deriva: marca == "deriva" ? "1" : "0", inscrito: marca == "inscrito" ? "1" : "0", reingresante: marca == "reingresante" ? "1" : "0")));

        Assert.Equal(mensaje, Alert(app));
        // After the message the student is back at the notifications list, not on the enrolment
        // page.
        Assert.IsType<Views.Notificaciones.frmListaNotificaciones>(app.Host.TopPage);
    }

    [Theory]
    [InlineData("EGRESADO", 350.0, "No se encontró un registro de estudiante regular.")]
    [InlineData("REGULAR", 0.0, "Estudiante sin costo de materia asignado.")]
    public void A_student_who_is_not_regular_or_has_no_subject_cost_is_told_so_and_the_screen_is_freed(string estado, double costo, string mensaje)
    {
        var data = Oferta();
        // The student row is edited through a JObject and put back in place, so only these two
        // fields change.
        var alumno = JObject.FromObject(data["vt_alumnos"][0]);
        alumno["tstd_descripcion"] = estado;
        alumno["mat_costo"] = costo;
        data["vt_alumnos"][0] = alumno;
        using var app = Open(data);

        Assert.Equal(mensaje, Alert(app));
        // No loading indicator is left on screen after either message.
        Assert.DoesNotContain("hud:", app.Host.Show());
        // Both cases stop before the term step, so no enrolment request is posted.
        Assert.Empty(app.Rows("sol_cartelera"));
    }

    [Fact]
    public void Without_an_open_semester_enrolment_is_not_available()
    {
        // An empty term closes enrolment before any request is built.
        using var app = Open(Semestre(Oferta(), s => s["semestre"] = ""));

        Assert.Equal("La opción ya no se encuentra disponible", Alert(app));
        Assert.Empty(app.Rows("sol_cartelera"));
    }
}
