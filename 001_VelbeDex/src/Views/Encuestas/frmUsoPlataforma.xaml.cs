/*
 * Shows a questionnaire page for one docente. Its questions come from an OData service and fill
 * fixed control groups that already exist in the page layout. The constructor keeps the
 * sem_codigo, agd_docente and agd_evaluador arguments and shows the docente text. It then styles
 * the answer controls and starts CargarEncuestaCalidad behind a loading indicator.
 * CargarEncuestaCalidad downloads the question records and joins each record's idTipo, idDimension
 * and nroPregunta into a text key. That key decides which control group is revealed and filled.
 * CargarPreguntas is a separate prompt flow that asks for a topic and a student count and only
 * reports success through the Datos flag.
 */
using Newtonsoft.Json;
using System.Net.Http;
using Controls.UserDialogs.Maui;
using System.Web;
using VelbeDex.Datos.Tablas;

namespace VelbeDex.Views.Encuestas
{
    public partial class frmUsoPlataforma : ContentPage
    {
        string e219 = "", r231 = "", r238 = "", e251 = "", r241 = "", r242 = "";

        /// <summary>
        /// Context values for the page: the constructor copies three of them from its arguments,
        /// sets the rest to empty text and sets _modulo to "0".
        /// </summary>
        string _sem_codigo = "",
            _grp_grupo = "",
            _mat_codigo = "",
            _agd_evaluador = "",
            _agd_docente = "",
            _horario = "",
            _tema = "",
            _cantidad = "",
            _modulo = "";
        /// <summary>
        /// One int per answer control, named like that control: r3_1_2 pairs with R3_1_2, which
        /// CargarEncuestaCalidad reveals for key 312.
        /// </summary>
        int r7_1_1, r3_1_2, r3_1_3, r3_1_4, r3_1_5, r3_1_6, r3_1_7, r3_1_8, r3_1_9, r3_1_10, r3_2_11, r3_2_12, r3_3_13, r3_3_14, r3_4_15, r3_4_16, r3_4_17, r3_4_18, r3_4_19, r3_5_20, r3_5_21, r3_5_22, r3_5_23, r3_5_24, r3_5_25;
        /// <summary>
        /// Set to true only inside CargarPreguntas, and only when both prompts return non-blank
        /// text; nothing in this file sets it back to false.
        /// </summary>
        bool Datos;

        #region Incio
        /// <summary>
        /// Expects a non-null docente, because docente.Trim() below throws otherwise. The
        /// constructor does not wait for the questions; they appear later, when the queued load
        /// finishes.
        /// </summary>
        public frmUsoPlataforma(string sem_codigo, string agd_docente, string agd_evaluador, string docente)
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
            _modulo = "0";

            // These are shown before any data arrives. BDim1 stays visible until a record with key
            // 711 is processed, and at that point CargarEncuestaCalidad hides it.
            TIT.IsVisible = true;
            Dim211.IsVisible = true;
            BDim1.IsVisible = true;
            // Dim211 gets the text exactly as passed, while TIT gets a trimmed copy, so leading or
            // trailing spaces only show in Dim211.
            Dim211.Text = docente;

            TIT.Text = docente.Trim();
            // The HUD is opened before the load is queued, so both the success branch and the
            // failure branch below have an indicator to hide.
            UserDialogs.Instance.Loading("Cargando preguntas... ");
            // The questions load on the UI thread without blocking the constructor. The loading HUD
            // covers that wait and is hidden when loading ends or fails. The returned value is
            // always 1, so it carries no status.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Any exception from CargarEncuestaCalidad ends up in this handler: a network
                // failure, the request timeout, unreadable JSON or a null Pregunta. Controls that
                // were filled before the exception keep their content.
                try
                {
                    await CargarEncuestaCalidad();
                    UserDialogs.Instance.HideHud();
                }
                catch (Exception)
                {
                    UserDialogs.Instance.HideHud();
                    // The HUD is hidden before the alert is awaited, so the message is not covered
                    // by the loading indicator.
                    await DisplayAlert("Welnerix", "No se pudieron cargar las preguntas.", "Salir");
                }
            });

            // Every segmented answer control listed here gets the same selection text colour. A
            // control not listed keeps whatever indicator settings it already had.
            this.R3_1_2.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_1_3.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_1_4.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_1_5.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_1_7.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_1_8.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_2_12.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_4_19.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_1_9.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_1_10.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_2_11.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_1_6.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_3_13.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_3_14.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_4_16.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_4_17.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_4_18.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_4_19.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_5_20.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_5_21.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_5_22.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_5_23.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_5_24.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
            this.R3_5_25.SelectionIndicatorSettings = new Syncfusion.Maui.Buttons.SelectionIndicatorSettings() { TextColor = Color.FromHex("cf0a2c") };
        }
        /// <summary>
        /// Asks for a topic and then a student count. Because it is async void, a caller cannot
        /// await it or catch its exceptions, so Datos may still be false right after the call
        /// returns.
        /// </summary>
        async private void  CargarPreguntas()
        {
            string iconput = "";
            // DisplayPromptAsync returns null when Cancel is tapped and the typed text otherwise.
            // A maxLength of -1 puts no limit on the length.
            iconput = await DisplayPromptAsync("Visitas en Aula", "Ingrese el Tema", "OK", "Cancel", null, -1, null, "");
            if (iconput != null)
            {
                // Text made only of spaces counts as empty and gets the same alert as tapping
                // Cancel.
                if (iconput.Trim().Length > 0)
                {
                    string iconFildCnt = "";
                    // This prompt accepts at most three characters, uses a numeric keyboard and
                    // starts with "1" already typed, so tapping OK at once yields "1".
                    iconFildCnt = await DisplayPromptAsync("Visitas en Aula", "Ingrese la cantidad de estudiantes", "OK", "Cancel", null, 3, Keyboard.Numeric, "1");
                    // Cancel or a blank count ends the flow without any alert, and Datos keeps its
                    // previous value.
                    if (iconFildCnt != null)
                    {
                        if (iconFildCnt.Trim().Length > 0)
                        {
                            Datos = true;
                        }
                    }
                }
                else
                {
                    await DisplayAlert("Welnerix", "Debe ingresar el Tema.", "Salir");
                }
            }
            else
            {
                await DisplayAlert("Welnerix", "Debe ingresar el Tema.", "Salir");
            }
        }

        private void ver_Clicked(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Downloads the questions and reveals the control group for each key it recognises. The
        /// result is always 1, so failure shows up only as an exception, which the handler in the
        /// constructor catches.
        /// </summary>
        public async System.Threading.Tasks.Task<int> CargarEncuestaCalidad()
        {
            // An OData query relative to the base address. It asks for records with idTipo equal
            // to 7 and a non-empty Pregunta, sorted by Orden.
            string sURL = "vtPreguntasOData?$filter=idTipo eq 7 and Pregunta ne ''&$orderby=Orden";

            // The base address ends in a slash, so the relative query is appended after
            // RestApi/oData/ rather than replacing that last path segment.
            var requestUri = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
            var cliente1 = new HttpClient();
            cliente1.BaseAddress = new Uri(requestUri);
            // The timeout is 20 seconds. The questions can take up to that long to appear when
            // the service does not answer.
            cliente1.Timeout = TimeSpan.FromSeconds(20);
            // Asks the service for JSON, the only format the Newtonsoft deserialiser below can
            // read.
            cliente1.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            var url3 = sURL.Trim();

            // A timeout or connection failure throws here, and the exception travels back to the
            // caller in the constructor.
            HttpResponseMessage response3 = await cliente1.GetAsync(url3);
            var json3 = response3.Content.ReadAsStringAsync().Result;

            // An empty body skips all processing. No question appears, Retornar and Guardar keep
            // their previous visibility, and the method still returns 1.
            if (json3 != "")
            {
                // The response is read in OData shape, with the records in a value list. Each
                // record supplies idTipo, idDimension, nroPregunta, Orden and Pregunta.
                var oUsuarios = Newtonsoft.Json.JsonConvert.DeserializeObject<ODataPreguntaEncuestas>(json3);

                int numRegistros = 0;
                numRegistros = oUsuarios.value.Count();

                // Retornar and Guardar are revealed as soon as a non-empty body is parsed, even if
                // no record later matches a known key.
                Retornar.IsVisible = true;
                Guardar.IsVisible = true;

                // Records are visited in the order the service returned them, which is by Orden.
                // Every key check runs separately, so if two records give the same key, the later
                // one overwrites the labels set by the earlier one.
                for (int i = 0; i < numRegistros; i++)
                {

                    // A Pregunta that is empty or made only of spaces is skipped. A null Pregunta
                    // throws here and stops the loop.
                    if (oUsuarios.value[i].Pregunta.Trim() != "")
                    {

                        #region Dimensión 1
                        // The key is the three numbers written as text and joined with no
                        // separator: idTipo 7, idDimension 1 and nroPregunta 1 give "711". Only
                        // the resulting digits matter, so the values 3, 1, 10 and 3, 11, 0 both
                        // give "3110".
                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "711")
                        {
                            // This record replaces the BDim1 block that the constructor showed
                            // with its own control group.
                            BDim1.IsVisible = false;
                            B7_1_1.IsVisible = true;
                            G7_1_1.IsVisible = true;
                            R7_1_1.IsVisible = true;
                            // O shows Orden and P shows nroPregunta, both as text, and T shows the
                            // question text unchanged.
                            O7_1_1.Text = oUsuarios.value[i].Orden.ToString();
                            P7_1_1.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T7_1_1.Text = oUsuarios.value[i].Pregunta;
                        }

                        // Control names repeat the key digits with underscores: key 312 drives
                        // B3_1_2, G3_1_2, R3_1_2, O3_1_2, P3_1_2 and T3_1_2. A new question
                        // therefore needs its layout controls as well as a block like this one.
                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "312")
                        {
                            B3_1_2.IsVisible = true;
                            G3_1_2.IsVisible = true;
                            R3_1_2.IsVisible = true;
                            O3_1_2.Text = oUsuarios.value[i].Orden.ToString();
                            P3_1_2.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_1_2.Text = oUsuarios.value[i].Pregunta;
                        }

                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "313")
                        {
                            B3_1_3.IsVisible = true;
                            G3_1_3.IsVisible = true;
                            R3_1_3.IsVisible = true;
                            O3_1_3.Text = oUsuarios.value[i].Orden.ToString();
                            P3_1_3.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_1_3.Text = oUsuarios.value[i].Pregunta;
                        }

                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "314")
                        {
                            B3_1_4.IsVisible = true;
                            G3_1_4.IsVisible = true;
                            R3_1_4.IsVisible = true;
                            O3_1_4.Text = oUsuarios.value[i].Orden.ToString();
                            P3_1_4.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_1_4.Text = oUsuarios.value[i].Pregunta;
                        }

                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "315")
                        {
                            B3_1_5.IsVisible = true;
                            G3_1_5.IsVisible = true;
                            R3_1_5.IsVisible = true;
                            O3_1_5.Text = oUsuarios.value[i].Orden.ToString();
                            P3_1_5.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_1_5.Text = oUsuarios.value[i].Pregunta;
                        }

                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "317")
                        {
                            B3_1_7.IsVisible = true;
                            G3_1_7.IsVisible = true;
                            R3_1_7.IsVisible = true;
                            O3_1_7.Text = oUsuarios.value[i].Orden.ToString();
                            P3_1_7.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_1_7.Text = oUsuarios.value[i].Pregunta;
                        }

                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "318")
                        {
                            B3_1_8.IsVisible = true;
                            G3_1_8.IsVisible = true;
                            R3_1_8.IsVisible = true;
                            O3_1_8.Text = oUsuarios.value[i].Orden.ToString();
                            P3_1_8.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_1_8.Text = oUsuarios.value[i].Pregunta;
                        }

                        // A four-digit key carries a two-digit question number, so "3212" means
                        // type 3, dimension 2, question 12.
                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3212")
                        {
                            B3_2_12.IsVisible = true;
                            G3_2_12.IsVisible = true;
                            R3_2_12.IsVisible = true;
                            O3_2_12.Text = oUsuarios.value[i].Orden.ToString();
                            P3_2_12.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_2_12.Text = oUsuarios.value[i].Pregunta;
                        }

                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3419")
                        {
                            B3_4_19.IsVisible = true;
                            G3_4_19.IsVisible = true;
                            R3_4_19.IsVisible = true;
                            O3_4_19.Text = oUsuarios.value[i].Orden.ToString();
                            P3_4_19.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_4_19.Text = oUsuarios.value[i].Pregunta;
                        }


                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3520")
                        {
                            B3_5_20.IsVisible = true;
                            G3_5_20.IsVisible = true;
                            R3_5_20.IsVisible = true;
                            O3_5_20.Text = oUsuarios.value[i].Orden.ToString();
                            P3_5_20.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_5_20.Text = oUsuarios.value[i].Pregunta;
                        }


                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3521")
                        {
                            B3_5_21.IsVisible = true;
                            G3_5_21.IsVisible = true;
                            R3_5_21.IsVisible = true;
                            O3_5_21.Text = oUsuarios.value[i].Orden.ToString();
                            P3_5_21.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_5_21.Text = oUsuarios.value[i].Pregunta;
                        }


                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3522")
                        {
                            B3_5_22.IsVisible = true;
                            G3_5_22.IsVisible = true;
                            R3_5_22.IsVisible = true;
                            O3_5_22.Text = oUsuarios.value[i].Orden.ToString();
                            P3_5_22.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_5_22.Text = oUsuarios.value[i].Pregunta;
                        }


                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3523")
                        {
                            B3_5_23.IsVisible = true;
                            G3_5_23.IsVisible = true;
                            R3_5_23.IsVisible = true;
                            O3_5_23.Text = oUsuarios.value[i].Orden.ToString();
                            P3_5_23.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_5_23.Text = oUsuarios.value[i].Pregunta;
                        }


                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3524")
                        {
                            B3_5_24.IsVisible = true;
                            G3_5_24.IsVisible = true;
                            R3_5_24.IsVisible = true;
                            O3_5_24.Text = oUsuarios.value[i].Orden.ToString();
                            P3_5_24.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_5_24.Text = oUsuarios.value[i].Pregunta;
                        }


                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3525")
                        {
                            B3_5_25.IsVisible = true;
                            G3_5_25.IsVisible = true;
                            R3_5_25.IsVisible = true;
                            O3_5_25.Text = oUsuarios.value[i].Orden.ToString();
                            P3_5_25.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_5_25.Text = oUsuarios.value[i].Pregunta;
                        }


                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "319")
                        {
                            B3_1_9.IsVisible = true;
                            G3_1_9.IsVisible = true;
                            R3_1_9.IsVisible = true;
                            O3_1_9.Text = oUsuarios.value[i].Orden.ToString();
                            P3_1_9.Text = oUsuarios.value[i].Orden.ToString();
                            T3_1_9.Text = oUsuarios.value[i].Pregunta;
                        }

                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3110")
                        {
                            B3_1_10.IsVisible = true;
                            G3_1_10.IsVisible = true;
                            R3_1_10.IsVisible = true;
                            O3_1_10.Text = oUsuarios.value[i].Orden.ToString();
                            P3_1_10.Text = oUsuarios.value[i].Orden.ToString();
                            T3_1_10.Text = oUsuarios.value[i].Pregunta;
                        }

                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3211")
                        {
                            B3_2_11.IsVisible = true;
                            G3_2_11.IsVisible = true;
                            R3_2_11.IsVisible = true;
                            O3_2_11.Text = oUsuarios.value[i].Orden.ToString();
                            P3_2_11.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_2_11.Text = oUsuarios.value[i].Pregunta;
                        }

                        // Key 231 only reveals hInicio and R231. No label receives this record's
                        // order, number or text.
                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "231")
                        {
                            hInicio.IsVisible = true;
                            R231.IsVisible = true;
                        }

                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "316")
                        {
                            B3_1_6.IsVisible = true;
                            G3_1_6.IsVisible = true;
                            R3_1_6.IsVisible = true;
                            O3_1_6.Text = oUsuarios.value[i].Orden.ToString();
                            P3_1_6.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_1_6.Text = oUsuarios.value[i].Pregunta;
                        }
                        #endregion

                        #region Dimensión 2
                        // Keys that begin with 33 come from records with idDimension 3, whatever
                        // the region name says.
                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3313")
                        {
                            B3_3_13.IsVisible = true;
                            G3_3_13.IsVisible = true;
                            R3_3_13.IsVisible = true;
                            O3_3_13.Text = oUsuarios.value[i].Orden.ToString();
                            P3_3_13.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_3_13.Text = oUsuarios.value[i].Pregunta;
                        }

                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3314")
                        {
                            B3_3_14.IsVisible = true;
                            G3_3_14.IsVisible = true;
                            R3_3_14.IsVisible = true;
                            O3_3_14.Text = oUsuarios.value[i].Orden.ToString();
                            P3_3_14.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_3_14.Text = oUsuarios.value[i].Pregunta;
                        }


                        #endregion

                        #region Dimensión 3
                        // Keys that begin with 34 come from records with idDimension 4. Key 3418
                        // is checked before key 3417, but that order does not matter because each
                        // check is separate.
                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3415")
                        {
                            B3_4_15.IsVisible = true;
                            G3_4_15.IsVisible = true;
                            R3_4_15.IsVisible = true;
                            O3_4_15.Text = oUsuarios.value[i].Orden.ToString();
                            P3_4_15.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_4_15.Text = oUsuarios.value[i].Pregunta;
                        }

                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3416")
                        {
                            B3_4_16.IsVisible = true;
                            G3_4_16.IsVisible = true;
                            R3_4_16.IsVisible = true;
                            O3_4_16.Text = oUsuarios.value[i].Orden.ToString();
                            P3_4_16.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_4_16.Text = oUsuarios.value[i].Pregunta;
                        }

                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3418")
                        {
                            B3_4_18.IsVisible = true;
                            G3_4_18.IsVisible = true;
                            R3_4_18.IsVisible = true;
                            O3_4_18.Text = oUsuarios.value[i].Orden.ToString();
                            P3_4_18.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_4_18.Text = oUsuarios.value[i].Pregunta;
                        }

                        // Like key 231, key 238 only reveals its controls, hFin and R238, and sets
                        // no text.
                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "238")
                        {
                            hFin.IsVisible = true;
                            R238.IsVisible = true;
                        }
                        // Unlike the numbered groups, this block also clears R241's text each time
                        // the question loads. Anything entered there earlier is lost if this
                        // method runs again.
                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "241")
                        {
                            B241.IsVisible = true;
                            G241.IsVisible = true;
                            O241.Text = oUsuarios.value[i].Orden.ToString();
                            P241.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T241.Text = oUsuarios.value[i].Pregunta;
                            R241.IsVisible = true;
                            R241.Text = "";
                        }

                        // Handled the same way as key 241: R242's text is reset to empty on every
                        // load.
                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "242")
                        {
                            B242.IsVisible = true;
                            G242.IsVisible = true;
                            O242.Text = oUsuarios.value[i].Orden.ToString();
                            P242.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T242.Text = oUsuarios.value[i].Pregunta;
                            R242.IsVisible = true;
                            R242.Text = "";
                        }

                        // Key 3417 is checked last in the loop body. Since every key check is
                        // independent, its position does not change which records match it.
                        if (oUsuarios.value[i].idTipo.ToString() + oUsuarios.value[i].idDimension.ToString() + oUsuarios.value[i].nroPregunta.ToString() == "3417")
                        {
                            B3_4_17.IsVisible = true;
                            G3_4_17.IsVisible = true;
                            R3_4_17.IsVisible = true;
                            O3_4_17.Text = oUsuarios.value[i].Orden.ToString();
                            P3_4_17.Text = oUsuarios.value[i].nroPregunta.ToString();
                            T3_4_17.Text = oUsuarios.value[i].Pregunta;
                        }
                        #endregion
                    }
                }
            }
            // Returns 1 whether or not any question was shown or the body was empty.
            return 1;
        }
        #endregion
    }
}
