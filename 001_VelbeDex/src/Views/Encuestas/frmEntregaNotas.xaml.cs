/*
 * Loads a questionnaire from a server and shows it on a page whose question controls are already
 * declared in markup. The constructor stores the context it receives, shows the name passed as
 * docente, then blocks on CargarEncuestaCalidad while a loading indicator is up. That method
 * fetches the question rows from an OData endpoint. For each row it joins idTipo, idDimension and
 * nroPregunta into a text key and reveals the group of controls whose name carries that key,
 * filling in their order, number and question text. CargarPreguntas is a separate pair of prompts
 * whose only lasting effect is the Datos flag.
 */
using VelbeDex.Datos.Tablas;
using Controls.UserDialogs.Maui;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using SQLite;
using Syncfusion.Maui.Buttons;
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Linq;
using System.Threading.Tasks;

namespace VelbeDex.Views.Encuestas;

public partial class frmEntregaNotas : ContentPage
{
    /// <summary>
    /// These text fields all start as empty strings; none of the shown methods reads or writes them
    /// after that.
    /// </summary>
    private string e219 = "";
    private string r231 = "";
    private string r238 = "";
    private string e251 = "";
    private string r241 = "";
    private string r242 = "";
    /// <summary>
    /// Context for this page: _sem_codigo, _agd_docente and _agd_evaluador come from the
    /// constructor arguments, and the remaining underscore fields are set to empty there.
    /// </summary>
    private string _sem_codigo = "";
    private string _grp_grupo = "";
    private string _mat_codigo = "";
    private string _agd_evaluador = "";
    private string _agd_docente = "";
    private string _horario = "";
    private string _tema = "";
    private string _cantidad = "";
    private string _modulo = "";
    /// <summary>
    /// Integer fields named with the same key pattern as the answer controls; the shown code never
    /// assigns them, so each keeps the default 0.
    /// </summary>
    private int r5_4_1, r3_1_2, r3_1_3, r3_1_4, r3_1_5, r3_1_6, r3_1_7, r3_1_8, r3_1_9, r3_1_10, r3_2_11, r3_2_12, r3_3_13, r3_3_14, r3_4_15, r3_4_16, r3_4_17, r3_4_18, r3_4_19, r3_5_20, r3_5_21, r3_5_22, r3_5_23, r3_5_24, r3_5_25;
    /// <summary>
    /// Becomes true only in CargarPreguntas, and only when both a non-blank topic and a non-blank
    /// student count were entered; nothing in the shown code resets it to false.
    /// </summary>
    private bool Datos;

    /// <summary>
    /// The four arguments are kept as given, so an empty docente gives a title with empty
    /// parentheses, and a null docente throws at the Trim call before any loading starts.
    /// </summary>
    public frmEntregaNotas(string sem_codigo, string agd_docente, string agd_evaluador, string docente)
    {
        InitializeComponent();
        _sem_codigo = sem_codigo;
        _grp_grupo = "";
        _mat_codigo = "";
        _agd_evaluador = agd_evaluador;
        _agd_docente = agd_docente;
        _horario = "";
        _tema = "";
        _cantidad = "";
        _modulo = "";
        // The title uses the trimmed name, while Dim211 below receives the name exactly as passed,
        // including any surrounding spaces.
        TIT.Text = "Entrega de Notas (" + docente.Trim() + ")";
        TIT.IsVisible = true;
        Dim211.IsVisible = true;
        BDim1.IsVisible = true;
        // BDim1 is made visible here so that it is showing before the questions load;
        // CargarEncuestaCalidad hides it again when the question with key 541 arrives.
        Dim211.Text = docente;
        UserDialogs.Instance.Loading("Cargando preguntas... ", null, true);
        // The constructor waits on the load task, so every label and visibility flag is set before
        // the page can appear. The task always yields 1, which is not used.
        var cargar = Task.Run(() =>
        {
            return CargarEncuestaCalidad();
        });
        // Wait rethrows any failure of the load task wrapped in an AggregateException. That covers
        // an HTTP timeout after 20 seconds, a failed connection, an unparsable response and any
        // error while filling controls. The catch swallows it, so the page still opens and shows
        // whatever controls were revealed before the failure.
        try
        {
            cargar.Wait();
        }
        catch (AggregateException)
        {
        }
        finally
        {
            // Runs on success and on failure alike, so the loading indicator opened above is
            // always dismissed before the constructor goes on.
            UserDialogs.Instance.HideHud();
        }
        // Every segmented answer control gets the same selection text color. This is applied
        // whether or not its question was loaded, so a control revealed later already carries the
        // setting.
        R3_1_2.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_1_3.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_1_4.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_1_5.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_1_7.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_1_8.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_2_12.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_4_19.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_1_9.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_1_10.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_2_11.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_1_6.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_3_13.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_3_14.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_4_16.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_4_17.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_4_18.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_4_19.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_5_20.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_5_21.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_5_22.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_5_23.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_5_24.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
        R3_5_25.SelectionIndicatorSettings = new SelectionIndicatorSettings { TextColor = Color.FromHex("cf0a2c") };
    }

    /// <summary>
    /// Two prompts in a row. The student count is asked only after a non-blank topic; if either
    /// prompt is cancelled or left blank, Datos is simply not set. The entered texts are held only
    /// in local variables.
    /// </summary>
    private async void CargarPreguntas()
    {
        string s3 = "";
        // DisplayPromptAsync returns null when the user presses Cancel, so the null branch below
        // covers a cancelled prompt and the length check covers blank or whitespace-only input.
        s3 = await DisplayPromptAsync("Visitas en Aula", "Ingrese el Tema", "OK", "Cancel", null, -1, null, "");
        if (s3 != null)
        {
            // Trim makes an entry of only spaces count as blank, so "   " leads to the same
            // message as an empty entry.
            if (s3.Trim().Length != 0)
            {
                string s4 = "";
                // The count prompt limits input to 3 characters on a numeric keyboard and starts
                // with "1", so pressing OK without typing gives "1" and sets Datos.
                s4 = await DisplayPromptAsync("Visitas en Aula", "Ingrese la cantidad de estudiantes", "OK", "Cancel", null, 3, Keyboard.Numeric, "1");
                // A cancelled or blank count gives no message and leaves Datos unchanged, unlike
                // the topic prompt, which warns in both of those cases.
                if (s4 != null && s4.Trim().Length != 0)
                {
                    this.Datos = true;
                }
            }
            else
            {
                // The same message is shown for a blank topic as for a cancelled one at the other
                // branch, so the user cannot tell the two apart.
                await DisplayAlert("Welnerix", "Debe ingresar el Tema.", "Salir");
                return;
            }
        }
        else
        {
            await DisplayAlert("Welnerix", "Debe ingresar el Tema.", "Salir");
        }
    }
    /// <summary>
    /// Must run before the user answers, since it decides which question blocks are visible. It is
    /// called through Task.Run from the constructor, and its integer result is always 1 when it
    /// completes; failures surface as exceptions instead.
    /// </summary>
    public async Task<int> CargarEncuestaCalidad()
    {
        // OData query relative to the base address below: it asks for rows filtered on idTipo and
        // a non-empty Pregunta, ordered by Orden.
        string s = "vtPreguntasOData?$filter=idTipo eq 5 and Pregunta ne ''&$orderby=Orden";
        // The base address ends with a slash, so the relative query is appended after
        // "RestApi/oData/" rather than replacing the last path segment.
        string RestApi = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
        var hc = new HttpClient();
        hc.BaseAddress = new Uri(RestApi);
        hc.Timeout = TimeSpan.FromSeconds(20);
        hc.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        var URL = s.Trim();   
        // The status code is not examined; whatever body comes back goes on to the empty check and
        // the deserializer below.
        var response = await hc.GetAsync(URL);
        var content = response.Content.ReadAsStringAsync().Result;
        // An empty body skips all control updates, and Retornar and Guardar then keep whatever
        // visibility the markup gives them.
        if (content != "")
        {
            // The response is expected to hold a value list whose items carry Pregunta, idTipo,
            // idDimension, nroPregunta and Orden; Count() sets how many rows the loop visits.
            var resp = JsonConvert.DeserializeObject<ODataPreguntaEncuestas>(content);
            var r = resp.value.Count();

            // These two buttons are shown as soon as a non-empty body is parsed, even when none of
            // the returned rows matches a question block.
            Retornar.IsVisible = true;
            Guardar.IsVisible = true;
            // Rows are visited in the server's Orden order. Each block only sets fixed controls,
            // so when two rows give the same key, the later row's order, number and text replace
            // the earlier ones.
            for (var i = 0; i < r; i++)
            {
                // Rows whose question text is blank after trimming are skipped, on top of the
                // server-side filter that excludes empty text.
                if(resp.value[i].Pregunta.Trim() != "")
                {
                    // Each key is the plain text join of the three numbers, with no separator. For
                    // example, idTipo 5, idDimension 4 and nroPregunta 1 give "541". A key with no
                    // matching block below leaves the row undisplayed.
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "541")
                    {
                        // Showing question 541 hides BDim1, which the constructor had made
                        // visible. BDim1 therefore stays on screen only when no row with this key
                        // arrives.
                        BDim1.IsVisible = false;
                        B5_4_1.IsVisible = true;
                        G5_4_1.IsVisible = true;     
                        R5_4_1.IsVisible = true;
                        // In a typical block, B, G and R are revealed, O shows Orden, P shows
                        // nroPregunta and T shows the question text; R is the answer control
                        // styled in the constructor.
                        O5_4_1.Text = resp.value[i].Orden.ToString();
                        P5_4_1.Text = resp.value[i].nroPregunta.ToString();
                        T5_4_1.Text = resp.value[i].Pregunta;
                    }

                    // A row with idTipo 3, idDimension 1 and nroPregunta 2 gives "312" and fills
                    // the controls whose names end in 3_1_2.
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "312")
                    {
                        B3_1_2.IsVisible = true;
                        G3_1_2.IsVisible = true;
                        R3_1_2.IsVisible = true;
                        O3_1_2.Text = resp.value[i].Orden.ToString();
                        P3_1_2.Text = resp.value[i].nroPregunta.ToString();
                        T3_1_2.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "313")
                    {
                        B3_1_3.IsVisible = true;
                        G3_1_3.IsVisible = true;
                        R3_1_3.IsVisible = true;
                        O3_1_3.Text = resp.value[i].Orden.ToString();
                        P3_1_3.Text = resp.value[i].nroPregunta.ToString();
                        T3_1_3.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "314")
                    {
                        B3_1_4.IsVisible = true;
                        G3_1_4.IsVisible = true;
                        R3_1_4.IsVisible = true;
                        O3_1_4.Text = resp.value[i].Orden.ToString();
                        P3_1_4.Text = resp.value[i].nroPregunta.ToString();
                        T3_1_4.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "315")
                    {
                        B3_1_5.IsVisible = true;
                        G3_1_5.IsVisible = true;
                        R3_1_5.IsVisible = true;
                        O3_1_5.Text = resp.value[i].Orden.ToString();
                        P3_1_5.Text = resp.value[i].nroPregunta.ToString();
                        T3_1_5.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "317")
                    {
                        B3_1_7.IsVisible = true;
                        G3_1_7.IsVisible = true;
                        R3_1_7.IsVisible = true;
                        O3_1_7.Text = resp.value[i].Orden.ToString();
                        P3_1_7.Text = resp.value[i].nroPregunta.ToString();
                        T3_1_7.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "318")
                    {
                        B3_1_8.IsVisible = true;
                        G3_1_8.IsVisible = true;
                        R3_1_8.IsVisible = true;
                        O3_1_8.Text = resp.value[i].Orden.ToString();
                        P3_1_8.Text = resp.value[i].nroPregunta.ToString();
                        T3_1_8.Text = resp.value[i].Pregunta;
                    }
                    // With two-digit question numbers the key grows to four characters: 3, 2 and
                    // 12 give "3212", matching the controls ending in 3_2_12.
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3212")
                    {
                        B3_2_12.IsVisible = true;
                        G3_2_12.IsVisible = true;
                        R3_2_12.IsVisible = true;
                        O3_2_12.Text = resp.value[i].Orden.ToString();
                        P3_2_12.Text = resp.value[i].nroPregunta.ToString();
                        T3_2_12.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3419")
                    {
                        B3_4_19.IsVisible = true;
                        G3_4_19.IsVisible = true;
                        R3_4_19.IsVisible = true;
                        O3_4_19.Text = resp.value[i].Orden.ToString();
                        P3_4_19.Text = resp.value[i].nroPregunta.ToString();
                        T3_4_19.Text = resp.value[i].Pregunta;
                    }

                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3520")
                    {
                        B3_5_20.IsVisible = true;
                        G3_5_20.IsVisible = true;
                        R3_5_20.IsVisible = true;
                        O3_5_20.Text = resp.value[i].Orden.ToString();
                        P3_5_20.Text = resp.value[i].nroPregunta.ToString();
                        T3_5_20.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3521")
                    {
                        B3_5_21.IsVisible = true;
                        G3_5_21.IsVisible = true;
                        R3_5_21.IsVisible = true;
                        O3_5_21.Text = resp.value[i].Orden.ToString();
                        P3_5_21.Text = resp.value[i].nroPregunta.ToString();
                        T3_5_21.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3522")
                    {
                        B3_5_22.IsVisible = true;
                        G3_5_22.IsVisible = true;
                        R3_5_22.IsVisible = true;
                        O3_5_22.Text = resp.value[i].Orden.ToString();
                        P3_5_22.Text = resp.value[i].nroPregunta.ToString();
                        T3_5_22.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3523")
                    {
                        B3_5_23.IsVisible = true;
                        G3_5_23.IsVisible = true;
                        R3_5_23.IsVisible = true;
                        O3_5_23.Text = resp.value[i].Orden.ToString();
                        P3_5_23.Text = resp.value[i].nroPregunta.ToString();
                        T3_5_23.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3524")
                    {
                        B3_5_24.IsVisible = true;
                        G3_5_24.IsVisible = true;
                        R3_5_24.IsVisible = true;
                        O3_5_24.Text = resp.value[i].Orden.ToString();
                        P3_5_24.Text = resp.value[i].nroPregunta.ToString();
                        T3_5_24.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3525")
                    {
                        B3_5_25.IsVisible = true;
                        G3_5_25.IsVisible = true;
                        R3_5_25.IsVisible = true;
                        O3_5_25.Text = resp.value[i].Orden.ToString();
                        P3_5_25.Text = resp.value[i].nroPregunta.ToString();
                        T3_5_25.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "319")
                    {
                        B3_1_9.IsVisible = true;
                        G3_1_9.IsVisible = true;
                        R3_1_9.IsVisible = true;
                        O3_1_9.Text = resp.value[i].Orden.ToString();
                        P3_1_9.Text = resp.value[i].Orden.ToString();
                        T3_1_9.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3110")
                    {
                        B3_1_10.IsVisible = true;
                        G3_1_10.IsVisible = true;
                        R3_1_10.IsVisible = true;
                        O3_1_10.Text = resp.value[i].Orden.ToString();
                        P3_1_10.Text = resp.value[i].Orden.ToString();
                        T3_1_10.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3211")
                    {
                        B3_2_11.IsVisible = true;
                        G3_2_11.IsVisible = true;
                        R3_2_11.IsVisible = true;
                        O3_2_11.Text = resp.value[i].Orden.ToString();
                        P3_2_11.Text = resp.value[i].nroPregunta.ToString();
                        T3_2_11.Text = resp.value[i].Pregunta;
                    }
                    // Key 231 only reveals hInicio and R231; unlike the question blocks, none of
                    // this row's order, number or text is copied to the page.
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "231")
                    {
                        hInicio.IsVisible = true;
                        R231.IsVisible = true;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "316")
                    {
                        B3_1_6.IsVisible = true;
                        G3_1_6.IsVisible = true;
                        R3_1_6.IsVisible = true;
                        O3_1_6.Text = resp.value[i].Orden.ToString();
                        P3_1_6.Text = resp.value[i].nroPregunta.ToString();
                        T3_1_6.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3313")
                    {
                        B3_3_13.IsVisible = true;
                        G3_3_13.IsVisible = true;
                        R3_3_13.IsVisible = true;
                        O3_3_13.Text = resp.value[i].Orden.ToString();
                        P3_3_13.Text = resp.value[i].nroPregunta.ToString();
                        T3_3_13.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3314")
                    {
                        B3_3_14.IsVisible = true;
                        G3_3_14.IsVisible = true;
                        R3_3_14.IsVisible = true;
                        O3_3_14.Text = resp.value[i].Orden.ToString();
                        P3_3_14.Text = resp.value[i].nroPregunta.ToString();
                        T3_3_14.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3415")
                    {
                        B3_4_15.IsVisible = true;
                        G3_4_15.IsVisible = true;
                        R3_4_15.IsVisible = true;
                        O3_4_15.Text = resp.value[i].Orden.ToString();
                        P3_4_15.Text = resp.value[i].nroPregunta.ToString();
                        T3_4_15.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3416")
                    {
                        B3_4_16.IsVisible = true;
                        G3_4_16.IsVisible = true;
                        R3_4_16.IsVisible = true;
                        O3_4_16.Text = resp.value[i].Orden.ToString();
                        P3_4_16.Text = resp.value[i].nroPregunta.ToString();
                        T3_4_16.Text = resp.value[i].Pregunta;
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3418")
                    {
                        B3_4_18.IsVisible = true;
                        G3_4_18.IsVisible = true;
                        R3_4_18.IsVisible = true;
                        O3_4_18.Text = resp.value[i].Orden.ToString();
                        P3_4_18.Text = resp.value[i].nroPregunta.ToString();
                        T3_4_18.Text = resp.value[i].Pregunta;
                    }
                    // Key 238 works like key 231: it reveals hFin and R238 and copies no text from
                    // the row.
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "238")
                    {
                        hFin.IsVisible = true;
                        R238.IsVisible = true;
                    }
                    // Besides filling the question labels, this block sets R241's text to empty,
                    // so any earlier entry is cleared each time the row is processed. Key 242
                    // below does the same for R242.
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "241")
                    {
                        B241.IsVisible = true;
                        G241.IsVisible = true;
                        O241.Text = resp.value[i].Orden.ToString();
                        P241.Text = resp.value[i].nroPregunta.ToString();
                        T241.Text = resp.value[i].Pregunta;
                        R241.IsVisible = true;
                        R241.Text = "";
                    }
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "242")
                    {
                        B242.IsVisible = true;
                        G242.IsVisible = true;
                        O242.Text = resp.value[i].Orden.ToString();
                        P242.Text = resp.value[i].nroPregunta.ToString();
                        T242.Text = resp.value[i].Pregunta;
                        R242.IsVisible = true;
                        R242.Text = "";
                    }
                    // Key 3417 is checked after the other dimension 3.4 keys. Because every block
                    // tests its own key independently, the position of a block in this list does
                    // not change which controls are shown.
                    if ((resp.value[i].idTipo.ToString() + resp.value[i].idDimension.ToString() + resp.value[i].nroPregunta.ToString()) == "3417")
                    {
                        B3_4_17.IsVisible = true;
                        G3_4_17.IsVisible = true;
                        R3_4_17.IsVisible = true;
                        O3_4_17.Text = resp.value[i].Orden.ToString();
                        P3_4_17.Text = resp.value[i].nroPregunta.ToString();
                        T3_4_17.Text = resp.value[i].Pregunta;
                    }
                }
                
            }
        }
        // Reached only when no exception was thrown. The constructor does not read the value, so a
        // failure is visible only through the exception it catches.
        return 1;
    }

}
