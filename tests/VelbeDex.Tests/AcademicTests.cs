/*
 * Drives the app's "Académicas" menu as the logged-in student. Each test builds server rows with
 * small factories whose property names are the backend's column names, swaps one table of the
 * sample data for them, logs in, taps a menu button and reads the screen back as text through the
 * host. Most tests mix in a row of another registration, so each also checks that the app keeps
 * only the logged-in student's rows. The Avance tests write the career's plan into the app's local
 * SQLite database between login and opening the page. The last test cuts connectivity after the
 * menu is already open.
 */
using Controls.UserDialogs.Maui;
using MauiHost.Platform;
using Syncfusion.Maui.ProgressBar;
using VelbeDex.Model;
using Xunit;

namespace VelbeDex.Tests;

/// <summary>
/// "Académicas" as a student uses it: each button of the menu opens a page that loads the student's
/// rows from the server (grades, partial grades, timetable, curriculum, missing documents, progress).
/// </summary>
public class AcademicTests
{
    /// <summary>
    /// The sample student's registration, padded to ten digits as the server rows hold it. Login
    /// types only "12345", so the rows shown under this value show that the app matches the short
    /// code against the padded one.
    /// </summary>
    const string Ana = "0000012345";

    /// <summary>
    /// gestion is the first four characters of the semester code parsed as a number, so sem must
    /// have at least four leading digits or int.Parse throws.
    /// </summary>
    static object Nota(string sem, string sigla, string materia, int nota, string registro = Ana) =>
        new { gestion = int.Parse(sem[..4]), sem_codigo = sem, mdu_codigo = "1", alm_registro = registro, mat_codigo = sigla, mat_descripcion = materia, not_nota = nota };

    static object Parcial(string materia, string grupo, int p1, int p2, int tp, int pf, int ef, int nf, string registro = Ana, string nombre = "ANA MARIA ROJAS", string sigla = "SIS-201") =>
        new { sem_codigo = "2025-1", mdu_codigo = "1", alm_registro = registro, alm_nombre = nombre, mat_codigo = sigla, mat_descripcion = materia, grp_grupo = grupo, p1, p2, tp, pf, ef, nf };

    /// <summary>
    /// Only module, subject, classroom and link vary, so grid rows differ only in those. An empty
    /// linkwp stands for a group whose link does not exist yet.
    /// </summary>
    static object Horario(string modulo, string sigla, string materia, string aula, string linkwp, string registro = Ana) =>
        new { sem_codigo = "2025-1", mdu_codigo = modulo, alm_registro = registro, mat_codigo = sigla, mat_descripcion = materia, grp_grupo = "A", docente = "CARLOS PEREZ LIMA",
              aul_codigo = aula, tur_horario = "19:00-22:00", linkwp, mdu_fchInicio = "2025-03-03" };

    /// <summary>
    /// pns_nivel is the semester the subject sits in. crr_pensumactual defaults to 3, matching
    /// pensum "3", so by default a row belongs to the career's current plan. A row whose pensum
    /// differs from pensumActual is an older plan. Empty siglaReq and requisito mean no
    /// prerequisite.
    /// </summary>
    static object Materia(string carrera, string nivel, string pensum, int semestre, string sigla, string materia, string siglaReq = "", string requisito = "", int pensumActual = 3) =>
        new { crr_codigo = carrera, Nva_codigo = nivel, pns_codigo = pensum, crr_pensumactual = pensumActual, pns_nivel = semestre, mat_sigla = sigla, mat_descripcion = materia,
              Sigla_requisito = siglaReq, mate_requisito = requisito, cant_materias = 4 };

    /// <summary>
    /// A career can appear once per pensum. pensumActual names the plan that counts, as with the
    /// commercial career below, listed under pensums 2 and 1 with current plan 2.
    /// </summary>
    static object Carrera(string codigo, string nombre, string nivel, string pensum = "3", int pensumActual = 3) =>
        new { crr_codigo = codigo, crr_descripcion = nombre, Nva_codigo = nivel, pns_codigo = pensum, crr_pensumactual = pensumActual };

    /// <summary>
    /// Only the document's description and the registration vary, so the filter by registration is
    /// the one thing under test.
    /// </summary>
    static object Documento(string descripcion, string registro = Ana) =>
        new { agd_codigo = "0000004321", agd_docnro = "7654321", alm_registro = registro, nombre = "ANA MARIA ROJAS", doc_descripcion = descripcion };

    /// <summary>Logs the student in and opens the menu's button.</summary>
    static AppSession Open(Dictionary<string, object[]> data, string boton)
    {
        // Login types the code and goes past the welcome page, so the menu commands below start
        // from the shell.
        var app = new AppSession(data).Login("12345");
        app.Host.Run("menu Académicas");
        app.Host.Run("tap " + boton);
        return app;
    }

    /// <summary>
    /// Starts from SampleData so the semester and user rows needed for login are still there.
    /// Replacing the table's entry leaves the given rows as the only rows of that table.
    /// </summary>
    static Dictionary<string, object[]> Data(string tabla, params object[] filas)
    {
        var data = AppSession.SampleData();
        data[tabla] = filas;
        return data;
    }

    [Fact]
    public void Notas_shows_the_grade_history_by_subject_with_the_overall_average()
    {
        // The fifth row belongs to another registration and has grade 99. It must neither be
        // listed nor move the average.
        using var app = Open(Data("vt_alumnos_historial",
            Nota("2023-1", "SIS-101", "PROGRAMACION I", 78), Nota("2023-1", "MAT-101", "CALCULO I", 45),
            Nota("2023-2", "MAT-101", "CALCULO I", 64), Nota("2024-1", "SIS-102", "ESTRUCTURAS DISCRETAS", 86),
            Nota("2024-1", "SIS-102", "ESTRUCTURAS DISCRETAS", 99, registro: "0000099999")), "Notas");

        Assert.IsType<Views.Notas.frmNotas>(app.Host.TopPage);
        // every record counts in the average, the failed one too: (45 + 64 + 86 + 78) / 4
        Assert.Equal(new[] { "[0] Materia | Nota", "[1] CALCULO I | 45", "[2] CALCULO I | 64", "[3] ESTRUCTURAS DISCRETAS | 86",
                             "[4] PROGRAMACION I | 78", "[5] Promedio General:68.25" }, app.Listed("sfGrid"));
        // Once the rows are loaded, no loading indicator may still be open.
        Assert.Null(UserDialogs.Instance.CurrentLoading);
    }

    [Fact]
    public void Parciales_shows_the_partial_grades_of_each_current_subject()
    {
        // The third row is another student's in the same subject and group, so only the first two
        // may be shown.
        using var app = Open(Data("vt_alumnos_parciales",
            Parcial("BASE DE DATOS I", "A", 15, 0, 10, 0, 0, 25, sigla: "SIS-202"), Parcial("PROGRAMACION II", "A", 18, 16, 15, 9, 20, 78),
            Parcial("PROGRAMACION II", "A", 10, 10, 10, 10, 10, 50, registro: "0000099999", nombre: "OTRO ALUMNO")), "Parciales");

        Assert.IsType<Views.Notas.frmNotasParciales>(app.Host.TopPage);
        // Values are shown in the column order P1, P2, TP, PF, EF, NF. Here every NF already
        // equals the sum of the other five columns: 15 + 0 + 10 + 0 + 0 = 25 and 18 + 16 + 15 + 9
        // + 20 = 78.
        Assert.Equal(new[] { "[0] Materia | P1 | P2 | TP | PF | EF | NF", "[1] BASE DE DATOS I | 15 | 0 | 10 | 0 | 0 | 25",
                             "[2] PROGRAMACION II | 18 | 16 | 15 | 9 | 20 | 78" }, app.Listed("sfGrid"));
        // As with Notas, the loading indicator must be closed after the load.
        Assert.Null(UserDialogs.Instance.CurrentLoading);
    }

    [Fact]
    public void Parciales_NF_is_the_running_sum_of_the_partial_grades_before_the_final_is_recorded()
    {
        // The row's nf is stored as 0, with PF and EF also 0.
        using var app = Open(Data("vt_alumnos_parciales", Parcial("PROGRAMACION II", "A", 18, 16, 15, 0, 0, 0)), "Parciales");

        // The shown NF is 18 + 16 + 15 + 0 + 0 = 49, not the stored 0, so the page computes it
        // from the partial grades instead of copying nf.
        Assert.Equal("[1] PROGRAMACION II | 18 | 16 | 15 | 0 | 0 | 49", app.Listed("sfGrid")[1]);
    }

    [Fact]
    public void A_groups_partial_grades_are_its_students_rows_for_that_semester_group_and_subject()
    {
        // No login: the repository is called directly, and the session is only needed for the
        // server and the app's configuration. Group B and the SIS-202 row are the rows that must
        // be left out.
        using var app = new AppSession(Data("vt_alumnos_parciales",
            Parcial("PROGRAMACION II", "A", 18, 16, 15, 9, 20, 78), Parcial("PROGRAMACION II", "A", 10, 10, 10, 10, 10, 50, registro: "0000099999", nombre: "OTRO ALUMNO"),
            Parcial("PROGRAMACION II", "B", 1, 1, 1, 1, 1, 5, registro: "0000088888", nombre: "GRUPO B"),
            Parcial("BASE DE DATOS I", "A", 15, 0, 10, 0, 0, 25, sigla: "SIS-202")));

        // The arguments are the semester code, the group and the subject code, and all three must
        // match.
        var notas = new NotasInfoRepository().xGenerateOrders("2025-1", "A", "SIS-201");

        // The results are sorted as strings so the check does not depend on the order the
        // repository returns them in.
        Assert.Equal(new[] { "ANA MARIA ROJAS 78", "OTRO ALUMNO 50" }, notas.Select(n => n.alm_nombre + " " + n.nf).OrderBy(s => s));
        // values not set yet match no group
        Assert.Empty(new NotasInfoRepository().xGenerateOrders(null, null, null));
    }

    [Fact]
    public void Horarios_shows_the_timetable_and_a_tapped_row_opens_its_WhatsApp_group()
    {
        // The third row is another student's and must not be listed or open anything.
        using var app = Open(Data("vt_alumnos_materias_docentes",
            Horario("2", "SIS-202", "BASE DE DATOS I", "A-102", "https://chat.whatsapp.com/SIS202GrupoA"),
            Horario("1", "SIS-201", "PROGRAMACION II", "A-101", "https://chat.whatsapp.com/SIS201GrupoA"),
            Horario("1", "MAT-101", "CALCULO I", "B-201", "https://chat.whatsapp.com/otro", registro: "0000099999")), "Horarios");
        // The page first shows a help alert. It has to be answered before the grid can be used.
        Assert.StartsWith("1)Desliza hacia la izquierda", app.Host.PendingAlert.Message);
        app.Host.Answer("Ok");

        // Rows come out by module: module 1 comes first although it is listed second in the data.
        Assert.Equal(new[] { "[0] M | Materia | G | Horario | Aula | Docente | Inicio",
            "[1] 1 | PROGRAMACION II | A | 19:00-22:00 | 2025-03-03 | A-101 | https://chat.whatsapp.com/SIS201GrupoA | CARLOS PEREZ LIMA | 2025-03-03",
            "[2] 2 | BASE DE DATOS I | A | 19:00-22:00 | 2025-03-03 | A-102 | https://chat.whatsapp.com/SIS202GrupoA | CARLOS PEREZ LIMA | 2025-03-03" }, app.Listed("sfGrid"));
        // Row 0 is the header, and tapping it must open nothing and raise no error. Row 2 is the
        // module-2 subject, so only its link is opened.
        app.Host.Run("row sfGrid 0");
        app.Host.Run("row sfGrid 2");

        Assert.Equal(new[] { "https://chat.whatsapp.com/SIS202GrupoA" }, app.Host.OpenedAddresses);
        // Also covers the header tap, which must not fail on the UI thread.
        Assert.Empty(app.Host.Ui.Errors);
    }

    [Fact]
    public void Horarios_a_group_without_a_link_says_it_is_not_created_yet()
    {
        // A row whose link is empty.
        using var app = Open(Data("vt_alumnos_materias_docentes", Horario("1", "SIS-201", "PROGRAMACION II", "A-101", "")), "Horarios");
        // Dismisses the help alert so the row tap can reach the grid.
        app.Host.Answer("Ok");
        app.Host.Run("row sfGrid 1");

        // With no link, the page warns instead of handing an empty address to the host.
        Assert.Equal("El enlace al grupo de WP no ha sido creado todavía", app.Host.PendingAlert.Message);
        Assert.Empty(app.Host.OpenedAddresses);
    }

    [Fact]
    public void Carrera_shows_the_students_curriculum_by_semester_with_prerequisites()
    {
        // There are two current-plan subjects of the student's career (0101, pensum 3 in
        // vt_alumnos), one subject of that career's older pensum 2, and one subject of another
        // career. Only the first two may show.
        using var app = Open(Data("vt_carreras",
            Materia("0101", "03", "3", 2, "SIS-201", "PROGRAMACION II", "SIS-101", "PROGRAMACION I"), Materia("0101", "03", "3", 1, "SIS-101", "PROGRAMACION I"),
            Materia("0101", "03", "2", 1, "SIS-100", "PLAN ANTERIOR"), Materia("0102", "03", "3", 1, "ADM-101", "OTRA CARRERA")), "Carrera");

        Assert.IsType<Views.Carreras.frmCarreras>(app.Host.TopPage);
        // Subjects are grouped by semester, with a "Semestre: n" row before each group and
        // semester 1 first although it is listed second. The prerequisite cells appear only when
        // the row has one.
        Assert.Equal(new[] { "[0] Semestre | Sigla | Materia | Sigla | Requisito", "[1] Semestre: 1", "[2] 1 | SIS-101 | PROGRAMACION I",
                             "[3] Semestre: 2", "[4] 2 | SIS-201 | PROGRAMACION II | SIS-101 | PROGRAMACION I" }, app.Listed("sfGrid"));
    }

    [Fact]
    public void Carrera_other_careers_fill_the_picker_by_level_and_a_pick_shows_that_careers_current_plan()
    {
        // Careers by level code: 03 has two careers, with the commercial one listed under pensums
        // 2 and 1 and current plan 2; 04 and 05 have one each.
        var data = Data("vt_carreras_unico", Carrera("0101", "INGENIERIA DE SISTEMAS", "03"), Carrera("0102", "INGENIERIA COMERCIAL", "03", "2", 2),
            Carrera("0102", "INGENIERIA COMERCIAL", "03", "1", 2), Carrera("0201", "CONTADURIA GENERAL", "04"), Carrera("0501", "MAESTRIA EN EDUCACION", "05"));
        // Subjects of the commercial career's current plan (2) and older plan (1), plus one
        // subject of the level-05 career.
        data["vt_carreras"] = new[] { Materia("0102", "03", "2", 1, "ADM-101", "ADMINISTRACION I", pensumActual: 2), Materia("0102", "03", "1", 1, "ADM-001", "PLAN ANTERIOR", pensumActual: 2),
                                      Materia("0501", "05", "3", 1, "MES-101", "DIDACTICA UNIVERSITARIA") };
        using var app = Open(data, "Carrera");

        // "Otras Carreras" fills the picker with level-03 careers. The commercial career appears
        // once despite its two pensum rows, and the student's own career is included.
        app.Host.Run("tap Otras Carreras");
        Assert.Contains("picker PckCarreras:  [INGENIERIA DE SISTEMAS | INGENIERIA COMERCIAL]", app.Host.Show());
        app.Host.Run("pick PckCarreras INGENIERIA COMERCIAL");
        // Only the subject of the picked career's current plan 2 is shown; the plan-1 subject is
        // left out.
        Assert.Equal(new[] { "[0] Semestre | Sigla | Materia | Sigla | Requisito", "[1] Semestre: 1", "[2] 1 | ADM-101 | ADMINISTRACION I" }, app.Listed("sfGrid"));

        app.Host.Run("tap Diplomados");
        // "Diplomados" reloads the same picker with level-04 careers only.
        Assert.Contains("picker PckCarreras:  [CONTADURIA GENERAL]", app.Host.Show());
        app.Host.Run("tap Maestrias");
        // "Maestrias" lists level 05, and picking it shows that career's single subject.
        app.Host.Run("pick PckCarreras MAESTRIA EN EDUCACION");
        Assert.Equal("[2] 1 | MES-101 | DIDACTICA UNIVERSITARIA", app.Listed("sfGrid").Last());
    }

    [Fact]
    public void Documentos_lists_the_documents_still_owed()
    {
        using var app = Open(Data("vt_documentos_faltantes", Documento("CERTIFICADO DE NACIMIENTO"), Documento("TITULO DE BACHILLER"),
            Documento("FOTOCOPIA DE CARNET", registro: "0000099999")), "Documentos");

        Assert.IsType<Views.Documentos.frm_DocumentosFaltantes>(app.Host.TopPage);
        // The other registration's document is left out, and the header row reads "Documentos
        // Faltantes".
        Assert.Equal(new[] { "[0] Documentos Faltantes", "[1] CERTIFICADO DE NACIMIENTO", "[2] TITULO DE BACHILLER" }, app.Listed("sfGrid"));
    }

    [Fact]
    public void Documentos_with_nothing_owed_says_so_and_closes()
    {
        // The only owed document belongs to another registration, so the student owes nothing.
        using var app = Open(Data("vt_documentos_faltantes", Documento("FOTOCOPIA DE CARNET", registro: "0000099999")), "Documentos");

        Assert.Equal("No tiene Documentos Pendientes", app.Host.PendingAlert.Message);
        app.Host.Answer("Ok");
        // Answering the alert closes the documents page, leaving the menu on top.
        Assert.IsType<Views.Menu>(app.Host.TopPage);
    }

    /// <summary>The career's plan as the app's local database holds it (tabla_carreras), in place of any row it has for it.</summary>
    static void PlanLocal(AppSession app, int cantMaterias)
    {
        // Variables.g_pathMaster is the path of the app's local database. It is called after
        // Login, so the app has already started on its data folder.
        using var db = new SQLite.SQLiteConnection(Variables.g_pathMaster);
        // Deleting first leaves the single row below as the career's whole current plan in this
        // table.
        db.Execute("delete from tabla_carreras where crr_codigo = ? and pns_codigo = ?", "0101", "3");
        // One row carries cant_materias, which the Avance page shows as the total subject count: 4
        // in the first test and 50 in the second.
        db.Execute("insert into tabla_carreras (crr_codigo, pns_codigo, pns_nivel, mat_sigla, cant_materias) values (?, ?, ?, ?, ?)", "0101", "3", 1, "SIS-101", cantMaterias);
    }

    /// <summary>
    /// Reads the step bar on the UI thread, because it is a view. Returns the active step index and
    /// each step's texts joined as "primary / secondary".
    /// </summary>
    static (int Activo, string[] Textos) Pasos(AppSession app) => app.OnUi(() =>
    {
        var bar = app.Host.TopPage.FindByName<SfStepProgressBar>("Paso");
        return (bar.ActiveStepIndex, ((System.Collections.IEnumerable)bar.ItemsSource).Cast<StepProgressBarItem>().Select(i => i.PrimaryText + " / " + i.SecondaryText).ToArray());
    });

    [Fact]
    public void Avance_shows_the_semester_step_the_counts_and_the_average()
    {
        // Opens the menu by hand instead of with Open, because PlanLocal must run between login
        // and the Avance page.
        using var app = new AppSession(Data("vt_alumnos_historial",
            Nota("2023-1", "SIS-101", "PROGRAMACION I", 78), Nota("2023-1", "MAT-101", "CALCULO I", 45),
            Nota("2023-2", "MAT-101", "CALCULO I", 64), Nota("2024-1", "SIS-102", "ESTRUCTURAS DISCRETAS", 86),
            Nota("2024-1", "SIS-102", "ESTRUCTURAS DISCRETAS", 40, registro: "0000099999"))).Login("12345");
        PlanLocal(app, 4);
        app.Host.Run("menu Académicas");
        app.Host.Run("tap Avance");

        var pantalla = app.Host.Show();
        Assert.Contains("label totalmaterias: 4\n", pantalla);
        // Passed records are 78, 64 and 86, with 45 failed, so 4 total − 3 passed = 1 left.
        Assert.Contains("label poraprobar: 1\n", pantalla);
        // The one failed record is the 45.
        Assert.Contains("label desaprobadas: 1\n", pantalla);
        // Only checks that the label starts with 68, which matches the 68.25 average of the four
        // records.
        Assert.Contains("label promediogeneral: 68", pantalla);
        var (activo, textos) = Pasos(app);
        // 3 passed subjects / 6 = 0 in integer division, so the first step is active.
        Assert.Equal(0, activo);
        Assert.Equal("1er. Semestre / Aprobadas:3", textos[0]);
        Assert.Null(UserDialogs.Instance.CurrentLoading);
    }

    [Fact]
    public void Avance_step_is_passed_subjects_over_six_and_the_total_goes_under_the_last_semester()
    {
        // Thirteen distinct subjects, each passed with 70 in one semester.
        var notas = Enumerable.Range(1, 13).Select(i => Nota("2023-1", "M-" + i, "MATERIA " + i, 70)).ToArray();
        using var app = new AppSession(Data("vt_alumnos_historial", notas)).Login("12345");
        PlanLocal(app, 50);
        app.Host.Run("menu Académicas");
        app.Host.Run("tap Avance");

        var (activo, textos) = Pasos(app);
        // 13 / 6 = 2 in integer division, so the third step (index 2) is active.
        Assert.Equal(2, activo);
        Assert.Equal("3er. Semestre / Aprobadas:13", textos[2]);
        // The bar has eight steps, and the last one (index 7) carries the plan's total rather than
        // a count of passed subjects.
        Assert.Equal("8vo. Semestre / Total materias:50", textos[7]);
        // 50 total − 13 passed = 37 left.
        Assert.Contains("label poraprobar: 37\n", app.Host.Show());
        // the host lays the page out: the steps before the active one, and it at full progress, show completed
        Assert.Contains("  steps Paso:\n    Completed | 1er. Semestre\n    Completed | 2do. Semestre\n    Completed | 3er. Semestre | Aprobadas:13\n    NotStarted | 4to. Semestre\n", app.Host.Show());
    }

    [Fact]
    public void Without_internet_the_menu_says_so_and_opens_nothing()
    {
        using var app = new AppSession().Login("12345");
        // The menu is opened while online. Connectivity is cut only after that, so just the
        // button's own check is tested.
        app.Host.Run("menu Académicas");
        ((HostConnectivity)Connectivity.Current).NetworkAccess = NetworkAccess.None;
        app.Host.Run("tap Notas");

        Assert.Equal("No tiene conexión a Internet. Intente mas tarde", app.Host.PendingAlert.Message);
        // Nothing is pushed: the menu stays on top.
        Assert.IsType<Views.Menu>(app.Host.TopPage);
    }
}
