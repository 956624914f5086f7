/*
 * Drives the survey screens end to end through AppSession: Datos seeds the tables, a test logs in
 * with one agenda code, opens a menu and picks a grid row, and the helpers fill the pickers and
 * save. Each test then checks both sides of the same action: the record the server table received,
 * read back with app.Rows, and the grid's ItemsSource, read again with Filas once the page is back
 * on its list. The order of host calls matters, because each Answer replies to the alert that the
 * preceding Run or tap raised.
 */
using System.Collections;
using Newtonsoft.Json.Linq;
using Syncfusion.Maui.DataGrid;
using VelbeDex.Datos.Tablas;
using Xunit;

namespace VelbeDex.Tests;

/// <summary>
/// The surveys as each role runs them: the list of pending surveys, the form with the server's
/// questions, the answers the server receives, the list read again without the answered one.
/// </summary>
public class SurveyTests
{
    /// <summary>
    /// The agenda code fills both alm_registro and agd_codigo, agd_docnro is "1" followed by the
    /// code (e.g. "10000000150"), and tipo goes into Tipo unchanged.
    /// </summary>
    static object Usuario(string agenda, string nombre, int tipo) => new
    {
        alm_registro = agenda, agd_codigo = agenda, NOMBRE = nombre, crr_codigo = "0101", crr_descripcion = "INGENIERIA DE SISTEMAS",
        pns_codigo = "3", mdl_codigo = "01", mdl_descripcion = "PRESENCIAL", tccp_codigo = "", sca_codigo = "", mat_costo = 0.0,
        desc_recargo = 0.0, sem_primera_materia = "", tstd_descripcion = "DOCENTE", agd_docnro = "1" + agenda, Tipo = tipo,
    };

    /// <summary>
    /// Orden is set equal to nroPregunta.
    /// </summary>
    static object Pregunta(int tipo, int dimension, int nro, string texto) =>
        new { idTipo = tipo, idDimension = dimension, nroPregunta = nro, Orden = nro, Pregunta = texto };

    /// <summary>
    /// One vt_docentes_jefes_semestre row: a teacher's agenda code under a chief for one semester.
    /// </summary>
    static object Docente(string jefe, string agenda, string semestre, string nombre) =>
        new { agd_jefe = jefe, agd_docente = agenda, sem_codigo = semestre, docente = nombre };

    /// <summary>
    /// The sample semester, student (12345) and teacher (200), a chief (150, role 3) and one user per
    /// area survey; the questions of each survey; teacher 200 under chief 150 in 2024-2 and 2025-1,
    /// teachers 210 and 220 in 2025-1.
    /// </summary>
    static Dictionary<string, object[]> Datos()
    {
        var data = AppSession.SampleData();
        // Appends the chief and the four area users to the sample users instead of replacing them,
        // so student 12345 and teacher 200 stay available.
        data["vt_alumnos"] = data["vt_alumnos"].Concat(new[]
        {
            Usuario("0000000150", "ROSA VARGAS QUIROGA", 3), Usuario("0000000300", "JORGE SALAZAR MENDEZ", 1513),
            Usuario("0000000310", "PATRICIA ROCA FLORES", 1510), Usuario("0000000320", "MIGUEL ANGEL CRUZ", 1512),
            Usuario("0000000330", "SILVIA MORALES PAZ", 1511),
        }).ToArray();
        // Replaces the sample questions: 18 of type 11 and 9 of type 12, all in dimension 1, then
        // the area questions; type 7 question 2 has empty text, which leaves the Uso de Plataforma
        // form with one picker.
        data["vtPreguntas"] = Enumerable.Range(1, 18).Select(n => Pregunta(11, 1, n, "Autoevaluación " + n))
            .Concat(Enumerable.Range(1, 9).Select(n => Pregunta(12, 1, n, "Evaluación " + n)))
            .Concat(new[]
            {
                Pregunta(5, 4, 1, "Entregó las notas a tiempo"), Pregunta(6, 4, 1, "Asistió a las capacitaciones"),
                Pregunta(7, 1, 1, "Usó la plataforma"), Pregunta(7, 1, 2, ""),
                Pregunta(8, 5, 1, "Publicó artículos"), Pregunta(8, 5, 2, "Dirigió proyectos"), Pregunta(8, 5, 3, "Asesoró tesis"),
            }).ToArray();
        // Teacher 200 is also the chief of 210 and 220, so the 2025-1 rows name teachers 200, 210
        // and 220.
        data["vt_docentes_jefes_semestre"] = new[]
        {
            Docente("0000000150", "0000000200", "2024-2", "CARLOS PEREZ LIMA"), Docente("0000000150", "0000000200", "2025-1", "CARLOS PEREZ LIMA"),
            Docente("0000000200", "0000000210", "2025-1", "LUIS GOMEZ ARANDA"), Docente("0000000200", "0000000220", "2025-1", "MARIA TORRES SOLIZ"),
        };
        return data;
    }

    /// <summary>
    /// Reads the grid named sfGrid on the UI thread through OnUi; the cast to IList lets tests
    /// count and cast the rows whatever the source's concrete type.
    /// </summary>
    static IList Filas(AppSession app) => app.OnUi(() => (IList)((SfDataGrid)app.Host.TopPage.FindByName("sfGrid")).ItemsSource);

    static void Responder(AppSession app, IEnumerable<string> selectores, string valor)
    {
        foreach (var selector in selectores)
            app.Host.Run("pick " + selector + " " + valor);
    }

    /// <summary>
    /// Selector names for the first n questions: 18 gives R211 through R2118, the prefix that both
    /// the self-evaluation and the teacher-evaluation forms use.
    /// </summary>
    static IEnumerable<string> Selectores(int cuantos) => Enumerable.Range(1, cuantos).Select(n => "R21" + n);

    /// <summary>Guardar, confirm, and the page's answer.</summary>
    static string Guardar(AppSession app)
    {
        app.Host.Run("tap Guardar");
        app.Host.Answer("Aceptar");
        // Read after Aceptar and before Ok dismisses it; null when no alert is pending.
        var mensaje = app.Host.PendingAlert?.Message;
        app.Host.Answer("Ok");
        return mensaje;
    }

    [Fact]
    public void A_teacher_answers_the_pending_self_evaluation_and_the_list_drops_it()
    {
        var data = Datos();
        // A self-evaluation of teacher 200 already exists for 2024-2, so only 2025-1 stays
        // pending.
        data["AutoEvaluacionDocenteV2"] = new object[] { new { agd_docente = 200, agd_evaluador = "0000000200", sem_codigo = "2024-2", idTipo = 11 } };
        using var app = new AppSession(data).Login("200");
        app.Host.Run("menu Autoevaluación docente");
        Assert.Equal(new[] { "2025-1" }, Filas(app).Cast<vt_docentes_jefes_semestre>().Select(f => f.sem_codigo));

        // Picks row 1; the Aceptar that follows answers the alert raised by the pick.
        app.Host.Run("row2 sfGrid 1");
        app.Host.Answer("Aceptar");
        Assert.Contains("label T2118: Autoevaluación 18", app.Host.Show());
        Responder(app, Selectores(18), "9");

        Assert.Equal("La encuesta ha sido registrada.", Guardar(app));
        var fila = app.Rows("AutoEvaluacionDocenteV2").Last();
        // The record takes the picked row's semester, teacher 200 as both agd_docente and
        // evaluator, type 11, and each answer in its dN column.
        Assert.Equal(("2025-1", 200, "0000000200", 11, 9, 9), ((string)fila["sem_codigo"], (int)fila["agd_docente"], (string)fila["agd_evaluador"], (int)fila["idTipo"], (int)fila["d1"], (int)fila["d18"]));
        // After saving, the app is back on the list page, and its grid is empty because 2025-1 was
        // the only pending row.
        Assert.IsType<Views.Encuestas.frmAutoEvaluacionDocenteMis>(app.Host.TopPage);
        Assert.Empty(Filas(app));
    }

    [Fact]
    public void A_student_evaluates_a_teacher_of_a_subject()
    {
        var data = Datos();
        // Two subjects of student 12345 with different teachers; row 1 belongs to teacher 200.
        data["vt_alumnos_materias_docentes"] = new object[]
        {
            new { sem_codigo = "2025-1", mdu_codigo = "1", alm_registro = "0000012345", mat_codigo = "SIS-201", mat_descripcion = "PROGRAMACION II", docente = "CARLOS PEREZ LIMA", agd_docente = "0000000200" },
            new { sem_codigo = "2025-1", mdu_codigo = "2", alm_registro = "0000012345", mat_codigo = "SIS-202", mat_descripcion = "BASE DE DATOS I", docente = "LUIS GOMEZ ARANDA", agd_docente = "0000000210" },
        };
        using var app = new AppSession(data).Login("12345");
        app.Host.Run("menu Evaluación al Docente");
        app.Host.Run("row2 sfGrid 1");
        app.Host.Answer("Aceptar");
        Responder(app, Selectores(9), "10");

        Assert.Equal("La encuesta ha sido registrada.", Guardar(app));
        var fila = app.Rows("EncuestasAlDocenteV2").Single();
        // agd_docente is stored as the number 200 although the subject row holds "0000000200"; the
        // evaluator is the student's registry code and the type is 12.
        Assert.Equal((200, "0000012345", 12, 10, 10), ((int)fila["agd_docente"], (string)fila["agd_evaluador"], (int)fila["idTipo"], (int)fila["d1"], (int)fila["d9"]));
        Assert.Equal(new[] { "BASE DE DATOS I" }, Filas(app).Cast<dt_alumnos_materias_docentes>().Select(f => f.mat_descripcion));
    }

    [Fact]
    public void A_chief_evaluates_a_teacher_of_the_area()
    {
        using var app = new AppSession(Datos()).Login("150");
        app.Host.Run("menu Evaluación Docente(JA)");
        // Chief 150 sees teacher 200 in both semesters, since neither has an evaluation yet.
        Assert.Equal(new[] { "2024-2", "2025-1" }, Filas(app).Cast<vt_docentes_jefes_semestre>().Select(f => f.sem_codigo));
        // Row 2 is the 2025-1 entry, by the order just asserted.
        app.Host.Run("row2 sfGrid 2");
        app.Host.Answer("Aceptar");
        Responder(app, Selectores(9), "7");

        Assert.Equal("La encuesta ha sido registrada.", Guardar(app));
        var fila = app.Rows("EncuestasAlDocenteV2").Single();
        // The evaluator is the chief's code, and the semester comes from the picked row rather
        // than the first.
        Assert.Equal(("2025-1", 200, "0000000150", 12, 7), ((string)fila["sem_codigo"], (int)fila["agd_docente"], (string)fila["agd_evaluador"], (int)fila["idTipo"], (int)fila["d9"]));
        Assert.Equal(new[] { "2024-2" }, Filas(app).Cast<vt_docentes_jefes_semestre>().Select(f => f.sem_codigo));
    }

    /// <summary>
    /// Each area survey lists the teachers of the survey semester with no record yet, shows its
    /// own questions and records the answers with its own type.
    /// </summary>
    [Theory]
    [InlineData("300", "Investigación", "Investigacions", 8, "R8_5_1 R8_5_2 R8_5_3", "d8_5_1 d8_5_2 d8_5_3")]
    [InlineData("310", "Entrega de Notas", "EntregaNotas", 5, "R5_4_1", "d5_4_1")]
    [InlineData("320", "Uso de Plataforma", "UsoPlataformas", 7, "R7_1_1", "d7_1_1")]
    [InlineData("330", "Asiste a Capacitaciones", "AsisteCapacitaciones", 6, "R6_4_1", "d6_4_1")]
    public void An_area_user_records_a_teacher_in_the_area_survey(string agenda, string menu, string tabla, int tipo, string selectores, string campos)
    {
        var data = Datos();
        // An existing record for teacher 220 in 2025-1, in the survey's own table and with its
        // type, leaves 200 and 210 pending; the 2024-2 row of 200 is not listed, because only the
        // survey semester counts.
        data[tabla] = new object[] { new { sem_codigo = "2025-1", agd_docente = 220, idTipo = tipo } };
        using var app = new AppSession(data).Login(agenda);
        app.Host.Run("menu " + menu);
        Assert.Equal(new[] { "0000000200", "0000000210" }, Filas(app).Cast<vt_docentes_jefes_semestre>().Select(f => f.agd_docente));

        app.Host.Run("row2 sfGrid 1");
        app.Host.Answer("Aceptar");
        // Counts the picker lines on the rendered screen: three for type 8 and one each for 5, 6
        // and 7, since type 7's blank second question is hidden.
        var preguntas = app.Host.Show().Split('\n').Count(l => l.StartsWith("  picker R"));
        Assert.Equal(selectores.Split(' ').Length, preguntas);
        Responder(app, selectores.Split(' '), "2");

        Assert.Equal("La encuesta ha sido registrada.", Guardar(app));
        var fila = app.Rows(tabla).Last();
        Assert.Equal(("2025-1", 200, tipo), ((string)fila["sem_codigo"], (int)fila["agd_docente"], (int)fila["idTipo"]));
        // Each picker fills the column with the same type, dimension and number, e.g. R8_5_2 fills
        // d8_5_2.
        Assert.All(campos.Split(' '), c => Assert.Equal(2, (int)fila[c]));
        Assert.Equal(new[] { "0000000210" }, Filas(app).Cast<vt_docentes_jefes_semestre>().Select(f => f.agd_docente));
    }

    [Fact]
    public void A_teacher_sees_the_classroom_visits_made_and_received()
    {
        var data = Datos();
        // Teacher 200 received one visit and made one; the third involves neither side of 200 and
        // must not be listed.
        data["EncuestasCalidad"] = new object[]
        {
            new { fecha = "2025-03-20T19:30:00", agd_docente = 200, agd_evaluador = "0000000150", mat_codigo = "SIS-201", sem_codigo = "2025-1", grp_grupo = "A", tema = "Listas enlazadas", estudiantes = 28 },
            new { fecha = "2025-04-22T07:30:00", agd_docente = 210, agd_evaluador = "0000000200", mat_codigo = "SIS-202", sem_codigo = "2025-1", grp_grupo = "B", tema = "Modelo entidad-relacion", estudiantes = 31 },
            new { fecha = "2025-04-23T07:30:00", agd_docente = 220, agd_evaluador = "0000000150", mat_codigo = "MAT-102", sem_codigo = "2025-1", grp_grupo = "A", tema = "Integrales", estudiantes = 25 },
        };
        using var app = new AppSession(data).Login("200");
        app.Host.Run("menu Visitas en el Aula");
        app.Host.Run("tap Visitas en Aula");

        // The later visit comes first, so the list is expected to run newest first by fecha.
        Assert.Equal(new[] { "Modelo entidad-relacion", "Listas enlazadas" }, Filas(app).Cast<EncuestasCalidad>().Select(f => f.tema));
        app.Host.Run("row2 sfGrid 2");
        Assert.Contains("Tema: Listas enlazadas", app.Host.PendingAlert.Message);
    }

    [Fact]
    public void A_missing_answer_names_the_last_unanswered_question_and_nothing_is_sent()
    {
        using var app = new AppSession(Datos()).Login("200");
        app.Host.Run("menu Autoevaluación docente");
        app.Host.Run("row2 sfGrid 1");
        app.Host.Answer("Aceptar");
        // Answers questions 1 to 9 except 3 and 7, so 3, 7 and 10 to 18 are still open.
        Responder(app, Selectores(9).Where(s => s != "R213" && s != "R217"), "5");
        app.Host.Run("tap Guardar");

        // The message comes straight after Guardar, before any confirmation, and names the highest
        // unanswered number, 18, not the lowest.
        Assert.Equal("Falta responder la pregunta:18", app.Host.PendingAlert.Message);
        app.Host.Answer("Ok");
        // With 10 to 18 answered, only 3 and 7 remain, and the message names 7.
        Responder(app, Selectores(18).Skip(9), "5");
        app.Host.Run("tap Guardar");
        Assert.Equal("Falta responder la pregunta:7", app.Host.PendingAlert.Message);
        app.Host.Answer("Ok");
        Assert.Empty(app.Rows("AutoEvaluacionDocenteV2"));
    }

    /// <summary>
    /// A question shows in the block named by its type, dimension and number; one whose text is
    /// blank stays hidden, is not asked for and goes out as 0.
    /// </summary>
    [Fact]
    public void Only_the_questions_with_text_are_shown_and_required()
    {
        var data = Datos();
        // Question 18 of type 11 holds only spaces; a type 12 question 18 with text checks that a
        // question from another survey does not fill the slot.
        data["vtPreguntas"] = Enumerable.Range(1, 17).Select(n => Pregunta(11, 1, n, "Autoevaluación " + n))
            .Append(Pregunta(11, 1, 18, "   ")).Append(Pregunta(12, 1, 18, "Otra encuesta")).ToArray();
        using var app = new AppSession(data).Login("200");
        app.Host.Run("menu Autoevaluación docente");
        app.Host.Run("row2 sfGrid 1");
        app.Host.Answer("Aceptar");

        var pantalla = app.Host.Show();
        Assert.Contains("label T2117: Autoevaluación 17", pantalla);
        // No picker is shown for the blank question.
        Assert.DoesNotContain("R2118", pantalla);
        Responder(app, Selectores(17), "6");
        Assert.Equal("La encuesta ha sido registrada.", Guardar(app));
        var fila = app.Rows("AutoEvaluacionDocenteV2").Single();
        // The hidden question goes out as 0 while the others carry their answers.
        Assert.Equal((6, 0), ((int)fila["d17"], (int)fila["d18"]));
    }

    [Fact]
    public void The_self_evaluation_list_drops_the_answered_row_not_the_first()
    {
        using var app = new AppSession(Datos()).Login("200");
        app.Host.Run("menu Autoevaluación docente");
        // With no prior records both semesters are pending, and row 2 is 2025-1.
        app.Host.Run("row2 sfGrid 2");
        app.Host.Answer("Aceptar");
        Responder(app, Selectores(18), "8");

        Assert.Equal("La encuesta ha sido registrada.", Guardar(app));
        Assert.Equal("2025-1", (string)app.Rows("AutoEvaluacionDocenteV2").Single()["sem_codigo"]);
        // 2024-2 stays, so the answered row is removed by its semester, not by its position.
        Assert.Equal(new[] { "2024-2" }, Filas(app).Cast<vt_docentes_jefes_semestre>().Select(f => f.sem_codigo));
    }
}
