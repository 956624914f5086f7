/*
 * Shows a survey page whose questions come from a server OData endpoint. The constructor stores
 * the identifiers it is given, shows a loading indicator and waits while CargarEncuestaCalidad
 * downloads the question rows. Each row is matched to a block of controls declared in XAML, using
 * a key built from its type, dimension and question number. A matched block is made visible and
 * filled with the row's order, number and question text. CargarPreguntas separately prompts for a
 * topic and a student count, storing them and setting Datos only when both are given.
 */
namespace VelbeDex.Views.Encuestas;

using VelbeDex.Datos.Tablas;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Buttons;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class frmInvestigacion : ContentPage
{
    /// <summary>
    /// Per-question text answers for the items keyed 219, 231, 238, 251, 241 and 242. Each starts
    /// as an empty string rather than null, so code that reads it before any answer sees "".
    /// </summary>
    string e219 = "";
    string r231 = "";
    string r238 = "";
    string e251 = "";
    string r241 = "";
    string r242 = "";

    /// <summary>
    /// Context identifiers for the evaluation. Only the semester code, evaluator and docente come
    /// from the constructor; group, subject and schedule are set to "" there.
    /// </summary>
    string _sem_codigo;
    string _grp_grupo;
    string _mat_codigo;
    string _agd_evaluador;
    string _agd_docente;
    string _horario;

    /// <summary>
    /// Topic and student count entered through the prompts in CargarPreguntas. They stay "" until
    /// both prompts are answered with non-blank text.
    /// </summary>
    string _tema;
    string _cantidad;

    string _modulo;
    /// <summary>
    /// One integer per selectable question, named after the same type_dimension_number key as its
    /// control. As class fields they start at 0 until something assigns them.
    /// </summary>
    int r8_5_1, r8_5_2, r8_5_3, r3_1_4, r3_1_5, r3_1_6, r3_1_7, r3_1_8, r3_1_9, r3_1_10, r3_2_11, r3_2_12, r3_3_13, r3_3_14, r3_4_15, r3_4_16, r3_4_17, r3_4_18, r3_4_19, r3_5_20, r3_5_21, r3_5_22, r3_5_23, r3_5_24, r3_5_25;
    /// <summary>
    /// Becomes true only when CargarPreguntas has stored both a topic and a count. It is never
    /// reset to false in this code.
    /// </summary>
    bool Datos;

    /// <summary>
    /// The docente argument must not be null: it is assigned to Dim211 and then trimmed for the
    /// title, and Trim on null throws.
    /// </summary>
    public frmInvestigacion(string sem_codigo, string agd_docente, string agd_evaluador, string docente)
    {
        InitializeComponent();
        _sem_codigo = sem_codigo;
        // These start as empty strings, so later string concatenation or comparison does not have
        // to deal with null.
        _grp_grupo = "";
        _mat_codigo = "";
        _agd_evaluador = agd_evaluador;
        _agd_docente = agd_docente;
        _horario = "";

        _tema = "";
        _cantidad = "";

        _modulo = "";

        // These header controls are shown before the load. BDim1 stays visible unless a row with
        // key 851 arrives and hides it.
        TIT.IsVisible = true;
        Dim211.IsVisible = true;
        BDim1.IsVisible = true;

        Dim211.Text = docente;

        // For example, a docente value of "  Ana " gives the title "Investigación (Ana)"; Dim211
        // above keeps the untrimmed text.
        TIT.Text = "Investigación (" + docente.Trim() + ")";
        // The loading indicator stays up for the whole synchronous wait below. It is hidden after
        // the wait whether the load succeeded or its exception was swallowed.
        Controls.UserDialogs.Maui.UserDialogs.Instance.Loading("Cargando preguntas... ");

        // The constructor blocks until the load finishes, so the question blocks are already shown
        // or hidden when the page first appears. The returned value is always 1 and is never read.
        // A timeout or HTTP failure comes back wrapped in an AggregateException and is caught.
        var tarea = Task.Run(() =>
        {
            return CargarEncuestaCalidad();
        });
        try
        {
            tarea.Wait();
        }
        catch (AggregateException)
        {
        }
        // This line runs after both the success and the caught-failure paths, so the indicator
        // never stays on screen after a timeout.
        Controls.UserDialogs.Maui.UserDialogs.Instance.HideHud();
        // The same selected-text color is given to the option selectors of the numbered questions.
        // This happens after the load, so it applies whether or not each selector was made
        // visible.
        R3_1_4.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_1_5.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_1_7.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_1_8.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };

        R3_2_12.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };

        R3_4_19.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };

        R3_1_9.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };

        R3_1_10.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_2_11.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };

        R3_1_6.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_3_13.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_3_14.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_4_16.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_4_17.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_4_18.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };

        R3_4_19.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };

        R3_5_20.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_5_21.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_5_22.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_5_23.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_5_24.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        R3_5_25.SelectionIndicatorSettings = new SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
    }

    /// <summary>
    /// Asks for the topic first and the student count second. A cancelled (null) or blank topic
    /// shows an alert and stops there. A cancelled or blank count stops silently, and in that case
    /// neither the topic nor the count is stored.
    /// </summary>
    async void CargarPreguntas()
    {
        string result = "";
        // DisplayPromptAsync returns null when the user presses Cancel, which the outer else
        // branch treats the same as an empty topic.
        result = await DisplayPromptAsync("Visitas en Aula", "Ingrese el Tema", "OK", "Cancel");
        if (result != null)
        {
            // Trimming makes a topic of only spaces count as empty, so "   " triggers the same
            // alert as no input.
            if (result.Trim().Length != 0)
            {
                string result1 = "";
                // The count prompt allows at most 3 characters, uses the numeric keyboard and
                // starts with "1". The value is kept as text and is not parsed here.
                result1 = await DisplayPromptAsync("Visitas en Aula", "Ingrese la cantidad de estudiantes", "OK", "Cancel", null, 3, Keyboard.Numeric, "1");
                if (result1 != null)
                {
                    if (result1.Trim().Length != 0)
                    {
                        // Both values and the flag are set together, so Datos being true means
                        // _tema and _cantidad are both non-blank.
                        _tema = result;
                        _cantidad = result1;
                        Datos = true;
                    }
                }
            }
            else
                await DisplayAlert("Welnerix", "Debe ingresar el Tema.", "Salir");
        }
        else
            await DisplayAlert("Welnerix", "Debe ingresar el Tema.", "Salir");
    }
    /// <summary>
    /// The handler body is empty, so clicking this control has no effect.
    /// </summary>
    void ver_Clicked(object sender, EventArgs e)
    {

    }

    //DESDE ACA EMPIEZA EL CODIGO PARA CARGAR LA ENCUESTA
    public async Task<int> CargarEncuestaCalidad()
    {
        // Asks the OData service only for rows with idTipo 8 and a non-empty Pregunta, sorted by
        // Orden. Because of that sort, rows are applied to the page in ascending Orden.
        var puerto = "vtPreguntasOData?" + "$filter=idTipo eq 8 and Pregunta ne ''&$orderby=Orden";
        // The base address ends with "oData/". This makes the relative query above resolve under
        // that segment instead of replacing the last path part.
        string urlBase = "" + VelbeDex.Utiles.Variables.rutaServidor + "RestApi/" + "oData/";
        HttpClient clienteHttp = new HttpClient();
        clienteHttp.BaseAddress = new Uri(urlBase);
        // A request that takes more than 20 seconds is cancelled by HttpClient. The constructor
        // then catches that as an AggregateException from the wait.
        clienteHttp.Timeout = TimeSpan.FromSeconds(20);
        clienteHttp.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
        // Path.Combine with a single argument returns that argument as is, so this is the trimmed
        // query string used as a relative URI.
        var tarea = Path.Combine(puerto.Trim());
        // ConfigureAwait(false) lets the rest of the method continue without returning to the
        // calling context. This matters because the constructor is blocking that context with
        // Wait.
        var respuesta = await clienteHttp.GetAsync(tarea).ConfigureAwait(false);
        var regreso = respuesta.Content.ReadAsStringAsync().Result;
        // An empty body ends the load with 1 and changes no controls. Retornar and Guardar then
        // stay in whatever state the XAML gives them.
        if (regreso == "")
        {
            return 1;
        }
        else
        {
            // The body is expected to be an OData envelope whose value list holds the question
            // rows.
            var resultado = Newtonsoft.Json.JsonConvert.DeserializeObject<ODataPreguntaEncuestas>(regreso);
            int x = resultado.value.Count();

            //AQUI SE EMPIEZA A MOSTRAR LAS PREGUNTAS EN LA PAGINA

            Retornar.IsVisible = true;
            // The return and save controls are shown only when a non-empty body was received. This
            // happens before any question block is matched.
            Guardar.IsVisible = true;
            // Each row is compared against every key below. Because a row yields one key string,
            // it can enable at most one block. If two rows share a key, the later one overwrites
            // that block's texts.
            for (int i = 0; i < x; i++)
            {
                // The server filter already excludes empty Pregunta values; this check also skips
                // rows whose text is only whitespace.
                if (resultado.value[i].Pregunta.Trim() != "")
                {
                    // The key is the three fields written out as text and joined with no
                    // separator. For example, idTipo 8, idDimension 5 and nroPregunta 1 give
                    // "851", and idTipo 3, idDimension 2 and nroPregunta 12 give "3212".
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "851")
                    {
                        // The first question of dimension 5 replaces the dimension header block
                        // BDim1. None of the other keys hide it.
                        BDim1.IsVisible = false; //dimensiones
                        B8_5_1.IsVisible = true; //cabeceras
                        G8_5_1.IsVisible = true; // grilla
                        R8_5_1.IsVisible = true; // tambien grilla

                        // O shows the row's display order, P its question number and T the
                        // question text. B, G and R are the header, grid and answer selector that
                        // make the block visible.
                        O8_5_1.Text = resultado.value[i].Orden.ToString();
                        P8_5_1.Text = resultado.value[i].nroPregunta.ToString();
                        T8_5_1.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "852")
                    {
                        B8_5_2.IsVisible = true; //cabeceras
                        G8_5_2.IsVisible = true; // grilla
                        R8_5_2.IsVisible = true; // tambien grilla

                        O8_5_2.Text = resultado.value[i].Orden.ToString();
                        P8_5_2.Text = resultado.value[i].nroPregunta.ToString();
                        T8_5_2.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "853")
                    {
                        B8_5_3.IsVisible = true; //cabeceras
                        G8_5_3.IsVisible = true; // grilla
                        R8_5_3.IsVisible = true; // tambien grilla

                        O8_5_3.Text = resultado.value[i].Orden.ToString();
                        P8_5_3.Text = resultado.value[i].nroPregunta.ToString();
                        T8_5_3.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "314")
                    {
                        B3_1_4.IsVisible = true;
                        G3_1_4.IsVisible = true;
                        R3_1_4.IsVisible = true;

                        O3_1_4.Text = resultado.value[i].Orden.ToString();
                        P3_1_4.Text = resultado.value[i].nroPregunta.ToString();
                        T3_1_4.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "315")
                    {
                        B3_1_5.IsVisible = true;
                        G3_1_5.IsVisible = true;
                        R3_1_5.IsVisible = true;

                        O3_1_5.Text = resultado.value[i].Orden.ToString();
                        P3_1_5.Text = resultado.value[i].nroPregunta.ToString();
                        T3_1_5.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "317")
                    {
                        B3_1_7.IsVisible = true;
                        G3_1_7.IsVisible = true;
                        R3_1_7.IsVisible = true;

                        O3_1_7.Text = resultado.value[i].Orden.ToString();
                        P3_1_7.Text = resultado.value[i].nroPregunta.ToString();
                        T3_1_7.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "318")
                    {
                        B3_1_8.IsVisible = true;
                        G3_1_8.IsVisible = true;
                        R3_1_8.IsVisible = true;

                        O3_1_8.Text = resultado.value[i].Orden.ToString();
                        P3_1_8.Text = resultado.value[i].nroPregunta.ToString();
                        T3_1_8.Text = resultado.value[i].Pregunta;
                    }
                    // From here on, keys run to four characters when nroPregunta has two digits.
                    // For example, 3, 4 and 19 give "3419".
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3212")
                    {
                        B3_2_12.IsVisible = true;
                        G3_2_12.IsVisible = true;
                        R3_2_12.IsVisible = true;

                        O3_2_12.Text = resultado.value[i].Orden.ToString();
                        P3_2_12.Text = resultado.value[i].nroPregunta.ToString();
                        T3_2_12.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3419")
                    {
                        B3_4_19.IsVisible = true;
                        G3_4_19.IsVisible = true;
                        R3_4_19.IsVisible = true;

                        O3_4_19.Text = resultado.value[i].Orden.ToString();
                        P3_4_19.Text = resultado.value[i].nroPregunta.ToString();
                        T3_4_19.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3520")
                    {
                        B3_5_20.IsVisible = true;
                        G3_5_20.IsVisible = true;
                        R3_5_20.IsVisible = true;

                        O3_5_20.Text = resultado.value[i].Orden.ToString();
                        P3_5_20.Text = resultado.value[i].nroPregunta.ToString();
                        T3_5_20.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3521")
                    {
                        B3_5_21.IsVisible = true;
                        G3_5_21.IsVisible = true;
                        R3_5_21.IsVisible = true;

                        O3_5_21.Text = resultado.value[i].Orden.ToString();
                        P3_5_21.Text = resultado.value[i].nroPregunta.ToString();
                        T3_5_21.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3522")
                    {
                        B3_5_22.IsVisible = true;
                        G3_5_22.IsVisible = true;
                        R3_5_22.IsVisible = true;

                        O3_5_22.Text = resultado.value[i].Orden.ToString();
                        P3_5_22.Text = resultado.value[i].nroPregunta.ToString();
                        T3_5_22.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3523")
                    {
                        B3_5_23.IsVisible = true;
                        G3_5_23.IsVisible = true;
                        R3_5_23.IsVisible = true;

                        O3_5_23.Text = resultado.value[i].Orden.ToString();
                        P3_5_23.Text = resultado.value[i].nroPregunta.ToString();
                        T3_5_23.Text = resultado.value[i].Pregunta;
                    }

                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3524")
                    {
                        B3_5_24.IsVisible = true;
                        G3_5_24.IsVisible = true;
                        R3_5_24.IsVisible = true;

                        O3_5_24.Text = resultado.value[i].Orden.ToString();
                        P3_5_24.Text = resultado.value[i].nroPregunta.ToString();
                        T3_5_24.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3525")
                    {
                        B3_5_25.IsVisible = true;
                        G3_5_25.IsVisible = true;
                        R3_5_25.IsVisible = true;

                        O3_5_25.Text = resultado.value[i].Orden.ToString();
                        P3_5_25.Text = resultado.value[i].nroPregunta.ToString();
                        T3_5_25.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "319")
                    {
                        B3_1_9.IsVisible = true;
                        G3_1_9.IsVisible = true;
                        R3_1_9.IsVisible = true;
                        O3_1_9.Text = resultado.value[i].Orden.ToString();
                        // In this block and the next one, the P label is filled from Orden, the
                        // same value as the O label, not from nroPregunta.
                        P3_1_9.Text = resultado.value[i].Orden.ToString();
                        T3_1_9.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3110")
                    {
                        B3_1_10.IsVisible = true;
                        G3_1_10.IsVisible = true;
                        R3_1_10.IsVisible = true;
                        O3_1_10.Text = resultado.value[i].Orden.ToString();
                        P3_1_10.Text = resultado.value[i].Orden.ToString();
                        T3_1_10.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3211")
                    {
                        B3_2_11.IsVisible = true;
                        G3_2_11.IsVisible = true;
                        R3_2_11.IsVisible = true;
                        O3_2_11.Text = resultado.value[i].Orden.ToString();
                        P3_2_11.Text = resultado.value[i].nroPregunta.ToString();
                        T3_2_11.Text = resultado.value[i].Pregunta;
                    }
                    // Key 231 has no header or question text: it only reveals the hInicio control
                    // and its answer control R231.
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "231")
                    {
                        hInicio.IsVisible = true;
                        R231.IsVisible = true;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "316")
                    {
                        B3_1_6.IsVisible = true;
                        G3_1_6.IsVisible = true;
                        R3_1_6.IsVisible = true;
                        O3_1_6.Text = resultado.value[i].Orden.ToString();
                        P3_1_6.Text = resultado.value[i].nroPregunta.ToString();
                        T3_1_6.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3313")
                    {
                        B3_3_13.IsVisible = true;
                        G3_3_13.IsVisible = true;
                        R3_3_13.IsVisible = true;
                        O3_3_13.Text = resultado.value[i].Orden.ToString();
                        P3_3_13.Text = resultado.value[i].nroPregunta.ToString();
                        T3_3_13.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3314")
                    {
                        B3_3_14.IsVisible = true;
                        G3_3_14.IsVisible = true;
                        R3_3_14.IsVisible = true;
                        O3_3_14.Text = resultado.value[i].Orden.ToString();
                        P3_3_14.Text = resultado.value[i].nroPregunta.ToString();
                        T3_3_14.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3415")
                    {
                        B3_4_15.IsVisible = true;
                        G3_4_15.IsVisible = true;
                        R3_4_15.IsVisible = true;
                        O3_4_15.Text = resultado.value[i].Orden.ToString();
                        P3_4_15.Text = resultado.value[i].nroPregunta.ToString();
                        T3_4_15.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3416")
                    {
                        B3_4_16.IsVisible = true;
                        G3_4_16.IsVisible = true;
                        R3_4_16.IsVisible = true;
                        O3_4_16.Text = resultado.value[i].Orden.ToString();
                        P3_4_16.Text = resultado.value[i].nroPregunta.ToString();
                        T3_4_16.Text = resultado.value[i].Pregunta;
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3418")
                    {
                        B3_4_18.IsVisible = true;
                        G3_4_18.IsVisible = true;
                        R3_4_18.IsVisible = true;
                        O3_4_18.Text = resultado.value[i].Orden.ToString();
                        P3_4_18.Text = resultado.value[i].nroPregunta.ToString();
                        T3_4_18.Text = resultado.value[i].Pregunta;
                    }
                    // Key 238 works the same way as 231, revealing only hFin and its answer
                    // control R238.
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "238")
                    {
                        hFin.IsVisible = true;
                        R238.IsVisible = true;
                    }
                    // Keys 241 and 242 use free-text answer fields instead of selectors. Their
                    // text is cleared to "" each time a matching row is applied.
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "241")
                    {
                        B241.IsVisible = true;
                        G241.IsVisible = true;
                        O241.Text = resultado.value[i].Orden.ToString();
                        P241.Text = resultado.value[i].nroPregunta.ToString();
                        T241.Text = resultado.value[i].Pregunta;
                        R241.IsVisible = true;
                        R241.Text = "";
                    }
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "242")
                    {
                        B242.IsVisible = true;
                        G242.IsVisible = true;
                        O242.Text = resultado.value[i].Orden.ToString();
                        P242.Text = resultado.value[i].nroPregunta.ToString();
                        T242.Text = resultado.value[i].Pregunta;
                        R242.IsVisible = true;
                        R242.Text = "";
                    }
                    // This block appears after the 241 and 242 checks but is matched the same way.
                    // The order of the checks does not change which block a row fills.
                    if (resultado.value[i].idTipo.ToString() + resultado.value[i].idDimension.ToString() + resultado.value[i].nroPregunta.ToString() == "3417")
                    {
                        B3_4_17.IsVisible = true;
                        G3_4_17.IsVisible = true;
                        R3_4_17.IsVisible = true;
                        O3_4_17.Text = resultado.value[i].Orden.ToString();
                        P3_4_17.Text = resultado.value[i].nroPregunta.ToString();
                        T3_4_17.Text = resultado.value[i].Pregunta;
                    }
                }
            }
            // The method returns 1 on both the empty and the filled paths. A failure surfaces only
            // as an exception, not as a different return value.
            return 1;
        }
    }
}
