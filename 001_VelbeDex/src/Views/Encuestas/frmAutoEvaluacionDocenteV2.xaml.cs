/*
 * Shows a survey as a modal page and saves the answers. The constructor blocks while
 * CargarEncuestaCalidad fetches the type-11 questions over OData and reveals one fixed row of
 * controls for each question it recognises. Guardar_Clicked then checks that every visible row has
 * a selection and copies the 1-based answers into the r fields. GuardarEncuesta asks for
 * confirmation, posts those answers together with the semester and teacher codes kept from the
 * constructor, and closes the page. The r fields carry the answers from validation to saving, so
 * GuardarEncuesta relies on Guardar_Clicked having filled them first.
 */
using VelbeDex.Datos;
using VelbeDex.Datos.Tablas;
using VelbeDex.Utiles;
using Controls.UserDialogs.Maui;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Text;

namespace VelbeDex.Views.Encuestas;

public partial class frmAutoEvaluacionDocenteV2 : ContentPage
{
    /// <summary>
    /// Semester and teacher codes kept from the constructor and sent when saving. _agd_docente must
    /// hold an integer string, because GuardarEncuesta parses it with Int32.Parse.
    /// </summary>
    string _sem_codigo = "", _agd_docente = "";
    /// <summary>
    /// One answer per question row, numbered to match the controls (r2110 belongs to question 10).
    /// Guardar_Clicked stores SelectedIndex + 1, so a field stays 0 until its row is visible and
    /// answered on some click.
    /// </summary>
    int r211, r212, r213, r214, r215, r216, r217, r218, r219, r2110, r2111, r2112, r2113, r2114, r2115, r2116, r2117, r2118;

    /// <summary>
    /// Only sem_codigo and agd_docente are stored. The questions load synchronously, with a loading
    /// overlay around the wait, before the constructor returns.
    /// </summary>
    public frmAutoEvaluacionDocenteV2(string sem_codigo, string agd_docente, string agd_evaluador, string docente)
    {
        InitializeComponent();
        _sem_codigo = sem_codigo;
        _agd_docente = agd_docente;
        UserDialogs.Instance.ShowLoading("Cargando preguntas...");
        try
        {
            // Wait blocks until the download and the row setup finish. A failure inside the task
            // reaches Wait as an AggregateException, which is caught, so construction continues.
            // The overlay is still hidden below, and the rows and buttons stay as the XAML
            // declares them.
            Task.Run(() => CargarEncuestaCalidad()).Wait();
        }
        catch (AggregateException)
        {
        }
        UserDialogs.Instance.HideHud();
    }

    /// <summary>
    /// Fetches the survey questions and maps each one onto its fixed row of controls. It returns 1
    /// on every path that completes. Exceptions from the request or from the JSON parse propagate
    /// to the caller.
    /// </summary>
    public async Task<int> CargarEncuestaCalidad()
    {
        // idTipo 11 selects this survey's questions, and Pregunta ne '' drops blank ones on the
        // server. Ordering by Orden means that when two items map to the same row, the one with
        // the larger Orden is written last and is the one that stays.
        string query = "vtPreguntasOData?$filter=idTipo eq 11 and Pregunta ne ''&$orderby=Orden";
        var baseAddress = new Uri(VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/");
        HttpClient myHttpClient = new HttpClient();
        myHttpClient.BaseAddress = baseAddress;
        // A request that runs longer than 20 seconds is cancelled by HttpClient and throws, and
        // the constructor's catch receives that exception.
        myHttpClient.Timeout = TimeSpan.FromSeconds(20);
        myHttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        var request = query.Trim();
        HttpResponseMessage response = await myHttpClient.GetAsync(request);
        // The body is read whatever the status code, so an error response that has a body still
        // goes to the deserializer.
        var Respuestas = response.Content.ReadAsStringAsync().Result;

        // An empty body skips all row setup, leaving the Retornar and Guardar buttons in their
        // XAML state.
        if (Respuestas != "")
        {
            // The response is read as an OData envelope whose value array holds the question
            // items.
            ODataPreguntaEncuestas listaPreguntas = JsonConvert.DeserializeObject<ODataPreguntaEncuestas>(Respuestas);
            var items_lists2 = listaPreguntas.value.Count();

            // Both buttons become visible as soon as a non-empty body parses, even if no item
            // matches a row.
            Retornar.IsVisible = true;
            Guardar.IsVisible = true;

            for (int i = 0; i < items_lists2; i++)
            {
                // A second blank check, done on the client. Trim makes text made only of spaces
                // count as blank too.
                if (listaPreguntas.value[i].Pregunta.Trim() != "")
                {
                    //Pregunta 1
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "1111")
                    {
                        // The row key is the plain string concatenation of idTipo, idDimension and
                        // nroPregunta. With idTipo 11, idDimension 1 and nroPregunta 1 it is "11"
                        // + "1" + "1" = "1111". An item whose key matches none of the eighteen
                        // blocks leaves every row unchanged.
                        B211.IsVisible = true;
                        G211.IsVisible = true;
                        R211.IsVisible = true;
                        // O shows the server's Orden, P shows the question number and T shows the
                        // wording. The numbers on screen therefore come from the data, not from
                        // the row's position.
                        O211.Text = listaPreguntas.value[i].Orden.ToString();
                        P211.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T211.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 2
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "1112")
                    {
                        B212.IsVisible = true;
                        G212.IsVisible = true;
                        R212.IsVisible = true;
                        O212.Text = listaPreguntas.value[i].Orden.ToString();
                        P212.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T212.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 3
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "1113")
                    {
                        B213.IsVisible = true;
                        G213.IsVisible = true;
                        R213.IsVisible = true;
                        O213.Text = listaPreguntas.value[i].Orden.ToString();
                        P213.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T213.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 4
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "1114")
                    {
                        B214.IsVisible = true;
                        G214.IsVisible = true;
                        R214.IsVisible = true;
                        O214.Text = listaPreguntas.value[i].Orden.ToString();
                        P214.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T214.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 5
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "1115")
                    {
                        B215.IsVisible = true;
                        G215.IsVisible = true;
                        R215.IsVisible = true;
                        O215.Text = listaPreguntas.value[i].Orden.ToString();
                        P215.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T215.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 6
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "1116")
                    {
                        B216.IsVisible = true;
                        G216.IsVisible = true;
                        R216.IsVisible = true;
                        O216.Text = listaPreguntas.value[i].Orden.ToString();
                        P216.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T216.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 7
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "1117")
                    {
                        B217.IsVisible = true;
                        G217.IsVisible = true;
                        R217.IsVisible = true;
                        O217.Text = listaPreguntas.value[i].Orden.ToString();
                        P217.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T217.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 8
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "1118")
                    {
                        B218.IsVisible = true;
                        G218.IsVisible = true;
                        R218.IsVisible = true;
                        O218.Text = listaPreguntas.value[i].Orden.ToString();
                        P218.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T218.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 9
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "1119")
                    {
                        B219.IsVisible = true;
                        G219.IsVisible = true;
                        R219.IsVisible = true;
                        O219.Text = listaPreguntas.value[i].Orden.ToString();
                        P219.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T219.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 10
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "11110")
                    {
                        // Two-digit question numbers give five-character keys: nroPregunta 10
                        // yields "11" + "1" + "10" = "11110", which is the key for the 2110 row.
                        B2110.IsVisible = true;
                        G2110.IsVisible = true;
                        R2110.IsVisible = true;
                        O2110.Text = listaPreguntas.value[i].Orden.ToString();
                        P2110.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T2110.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 11
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "11111")
                    {
                        B2111.IsVisible = true;
                        G2111.IsVisible = true;
                        R2111.IsVisible = true;
                        O2111.Text = listaPreguntas.value[i].Orden.ToString();
                        P2111.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T2111.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 12
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "11112")
                    {
                        B2112.IsVisible = true;
                        G2112.IsVisible = true;
                        R2112.IsVisible = true;
                        O2112.Text = listaPreguntas.value[i].Orden.ToString();
                        P2112.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T2112.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 13
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "11113")
                    {
                        B2113.IsVisible = true;
                        G2113.IsVisible = true;
                        R2113.IsVisible = true;
                        O2113.Text = listaPreguntas.value[i].Orden.ToString();
                        P2113.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T2113.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 14
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "11114")
                    {
                        B2114.IsVisible = true;
                        G2114.IsVisible = true;
                        R2114.IsVisible = true;
                        O2114.Text = listaPreguntas.value[i].Orden.ToString();
                        P2114.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T2114.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 15
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "11115")
                    {
                        B2115.IsVisible = true;
                        G2115.IsVisible = true;
                        R2115.IsVisible = true;
                        O2115.Text = listaPreguntas.value[i].Orden.ToString();
                        P2115.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T2115.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 16
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "11116")
                    {
                        B2116.IsVisible = true;
                        G2116.IsVisible = true;
                        R2116.IsVisible = true;
                        O2116.Text = listaPreguntas.value[i].Orden.ToString();
                        P2116.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T2116.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 17
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "11117")
                    {
                        B2117.IsVisible = true;
                        G2117.IsVisible = true;
                        R2117.IsVisible = true;
                        O2117.Text = listaPreguntas.value[i].Orden.ToString();
                        P2117.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T2117.Text = listaPreguntas.value[i].Pregunta;
                    }
                    //Pregunta 18
                    if (listaPreguntas.value[i].idTipo.ToString() + listaPreguntas.value[i].idDimension.ToString() + listaPreguntas.value[i].nroPregunta.ToString() == "11118")
                    {
                        B2118.IsVisible = true;
                        G2118.IsVisible = true;
                        R2118.IsVisible = true;
                        O2118.Text = listaPreguntas.value[i].Orden.ToString();
                        P2118.Text = listaPreguntas.value[i].nroPregunta.ToString();
                        T2118.Text = listaPreguntas.value[i].Pregunta;
                    }
                }
            }
        }
        // Reached after any number of matches, including none, and also when the body was empty.
        return 1;
    }

    /// <summary>
    /// Validates every visible question row before saving. Rows that stayed hidden because no
    /// question mapped to them are skipped, so they neither block the save nor change their r
    /// field.
    /// </summary>
    private async void Guardar_Clicked(object sender, EventArgs e)
    {
        bool rEncuesta = true;
        string rError = "";

        if (R211.IsVisible == true)
        {
            // SelectedIndex is -1 while nothing is chosen. Choosing the first option gives index 0
            // and stores 1; choosing the third stores 3.
            if (R211.SelectedIndex >=0)
            {
                r211 = R211.SelectedIndex + 1;
            }
            else            
            {
                // Each missing answer overwrites rError, so after all the checks it names the
                // highest-numbered unanswered question. If questions 3 and 7 are blank, the alert
                // reports 7.
                rError = "1";
                rEncuesta = false;
            }
        }
        if (R212.IsVisible == true)
        {
            if (R212.SelectedIndex >= 0)
            {
                r212 = R212.SelectedIndex + 1;
            }
            else
            {
                rError = "2";
                rEncuesta = false;
            }
        }
        if (R213.IsVisible == true)
        {
            if (R213.SelectedIndex >= 0)
            {
                r213 = R213.SelectedIndex + 1;
            }
            else
            {
                rError = "3";
                rEncuesta = false;
            }
        }
        if (R214.IsVisible == true)
        {
            if (R214.SelectedIndex >= 0)
            {
                r214 = R214.SelectedIndex + 1;
            }
            else
            {
                rError = "4";
                rEncuesta = false;
            }
        }
        if (R215.IsVisible == true)
        {
            if (R215.SelectedIndex >= 0)
            {
                r215 = R215.SelectedIndex + 1;
            }
            else
            {
                rError = "5";
                rEncuesta = false;
            }
        }
        if (R216.IsVisible == true)
        {
            if (R216.SelectedIndex >= 0)
            {
                r216 = R216.SelectedIndex + 1;
            }
            else
            {
                rError = "6";
                rEncuesta = false;
            }
        }
        if (R217.IsVisible == true)
        {
            if (R217.SelectedIndex >= 0)
            {
                r217 = R217.SelectedIndex + 1;
            }
            else
            {
                rError = "7";
                rEncuesta = false;
            }
        }
        if (R218.IsVisible == true)
        {
            if (R218.SelectedIndex >= 0)
            {
                r218 = R218.SelectedIndex + 1;
            }
            else
            {
                rError = "8";
                rEncuesta = false;
            }
        }
        if (R219.IsVisible == true)
        {
            if (R219.SelectedIndex >= 0)
            {
                r219 = R219.SelectedIndex + 1;
            }
            else
            {
                rError = "9";
                rEncuesta = false;
            }
        }
        if (R2110.IsVisible == true)
        {
            if (R2110.SelectedIndex >= 0)
            {
                r2110 = R2110.SelectedIndex + 1;
            }
            else
            {
                rError = "10";
                rEncuesta = false;
            }
        }
        if (R2111.IsVisible == true)
        {
            if (R2111.SelectedIndex >= 0)
            {
                r2111 = R2111.SelectedIndex + 1;
            }
            else
            {
                rError = "11";
                rEncuesta = false;
            }
        }
        if (R2112.IsVisible == true)
        {
            if (R2112.SelectedIndex >= 0)
            {
                r2112 = R2112.SelectedIndex + 1;
            }
            else
            {
                rError = "12";
                rEncuesta = false;
            }
        }
        if (R2113.IsVisible == true)
        {
            if (R2113.SelectedIndex >= 0)
            {
                r2113 = R2113.SelectedIndex + 1;
            }
            else
            {
                rError = "13";
                rEncuesta = false;
            }
        }
        if (R2114.IsVisible == true)
        {
            if (R2114.SelectedIndex >= 0)
            {
                r2114 = R2114.SelectedIndex + 1;
            }
            else
            {
                rError = "14";
                rEncuesta = false;
            }
        }
        if (R2115.IsVisible == true)
        {
            if (R2115.SelectedIndex >= 0)
            {
                r2115 = R2115.SelectedIndex + 1;
            }
            else
            {
                rError = "15";
                rEncuesta = false;
            }
        }
        if (R2116.IsVisible == true)
        {
            if (R2116.SelectedIndex >= 0)
            {
                r2116 = R2116.SelectedIndex + 1;
            }
            else
            {
                rError = "16";
                rEncuesta = false;
            }
        }
        if (R2117.IsVisible == true)
        {
            if (R2117.SelectedIndex >= 0)
            {
                r2117 = R2117.SelectedIndex + 1;
            }
            else
            {
                rError = "17";
                rEncuesta = false;
            }
        }
        if (R2118.IsVisible == true)
        {
            if (R2118.SelectedIndex >= 0)
            {
                r2118 = R2118.SelectedIndex + 1;
            }
            else
            {
                rError = "18";
                rEncuesta = false;
            }
        }
        // Any missing answer stops here with a single alert, and no request is sent. Answers
        // already copied into the r fields stay set for the next attempt.
        if (rEncuesta == false)
        {
            switch (rError)
            {
                case "hora":
                    await DisplayAlert("Welnerix", "La Hora de Inicio debe ser menor que la Hora de Finalización", "Ok");
                    break;
                case "1999":
                    await DisplayAlert("Welnerix", "Debe ingresar la Hora de Inicio", "Ok");
                    break;
                case "22999":
                    await DisplayAlert("Welnerix", "Debe ingresar la hora de Finalización" + rError, "Ok");
                    break;
                default:
                    // Appends the number left last in rError: for example, question 7 unanswered
                    // gives "Falta responder la pregunta:7".
                    await DisplayAlert("Welnerix", "Falta responder la pregunta:" + rError, "Ok");
                    break;
            }
            return;
        }

        // Called without await. GuardarEncuesta runs its own confirmation and save, and this
        // handler returns as soon as GuardarEncuesta reaches its first await.
        GuardarEncuesta();
    }

    /// <summary>
    /// Posts the answers gathered by Guardar_Clicked. The user must accept the confirmation, and
    /// Tareas.internetActive must return true. If it returns false, the method ends without a
    /// message and the page stays open.
    /// </summary>
    async private void GuardarEncuesta()
    {

        var answer = await DisplayAlert("Welnerix", "Desea grabar la encuesta ?", "Aceptar", "Cancelar");

        if (answer != true)
            return;

        if (answer == true)
        {
            if (new Tareas().internetActive())
            {
                // Mostrar carga
                UserDialogs.Instance.Loading("Guardando encuestas... ");

                // The record is built from constructor values, global values and the r fields.
                // idTipo 11 matches the question filter used when loading.
                clsAutoevalacionDocenteV2 msg = new clsAutoevalacionDocenteV2();
                msg.estado = 0;
                // Int32.Parse throws FormatException for a non-numeric _agd_docente, and that
                // happens before any request is sent.
                msg.agd_docente = Int32.Parse(_agd_docente);
                msg.crr_codigo = Variables.g_crr_codigo;
                msg.fecha = DateTime.Now;
                msg.idTipo = 11;
                // mat_codigo, grp_grupo, horario and modulo carry no value here; they are sent as
                // empty strings and 0.
                msg.mat_codigo = "";
                msg.modulo = 0;
                msg.sem_codigo = _sem_codigo;
                msg.grp_grupo = "";
                // The evaluator gets the same code as agd_docente, sent as a string here instead
                // of as an int.
                msg.agd_evaluador = _agd_docente;
                msg.horario = "";
                // d1 to d18 take the answers in question order. A question whose row stayed hidden
                // sends 0.
                msg.d1 = r211;
                msg.d2 = r212;
                msg.d3 = r213;
                msg.d4 = r214;
                msg.d5 = r215;
                msg.d6 = r216;
                msg.d7 = r217;
                msg.d8 = r218;
                msg.d9 = r219;
                msg.d10 = r2110;
                msg.d11 = r2111;
                msg.d12 = r2112;
                msg.d13 = r2113;
                msg.d14 = r2114;
                msg.d15 = r2115;
                msg.d16 = r2116;
                msg.d17 = r2117;
                msg.d18 = r2118;

                var baseAddress = new Uri(Variables.IPApi + "AutoEvaluacionDocenteV2");
                HttpClient myHttpClient = new HttpClient();
                myHttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                myHttpClient.DefaultRequestHeaders.Host = baseAddress.Host;

                // The body is produced by DataContractJsonSerializer, not Newtonsoft, so its JSON
                // field names and DateTime format follow that serializer's rules for
                // clsAutoevalacionDocenteV2.
                DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(clsAutoevalacionDocenteV2));

                MemoryStream ms1 = new MemoryStream();
                js.WriteObject(ms1, msg);
                // Rewinding is needed because WriteObject leaves the stream positioned at its end.
                // Without it, ReadToEnd would return an empty string and an empty body would be
                // posted.
                ms1.Position = 0;

                StreamReader sr = new StreamReader(ms1);
                HttpContent content = new StringContent(sr.ReadToEnd(), Encoding.UTF8, "application/json");

                // A failing connection makes PostAsync throw. In that case the overlay is hidden,
                // an alert is shown and the page stays open.
                HttpResponseMessage result;
                string outgoingQueueString;
                try
                {
                    result = await myHttpClient.PostAsync(baseAddress, content);
                    outgoingQueueString = result.Content.ReadAsStringAsync().Result;
                }
                catch (Exception)
                {
                    UserDialogs.Instance.HideHud();
                    await DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
                    return;
                }

                // Hides the overlay once the request has completed, whatever its status.
                UserDialogs.Instance.HideHud();

                // Any 2xx status counts as saved. The "CargarPrincipalEncuestasMess" message,
                // carrying the current App, is sent only on this path and before the page closes.
                if (result.IsSuccessStatusCode == true)
                {
                    await DisplayAlert("Welnerix", "La encuesta ha sido registrada.", "Ok");
                    WeakReferenceMessenger.Default.Send((App)Application.Current, "CargarPrincipalEncuestasMess");
                    // g_salir is set before popping on each path that closes this page.
                    Variables.g_salir = true;
                    await Navigation.PopModalAsync();
                }
                else
                {
                    // A non-success status still closes the page without sending the message. A
                    // thrown exception above, by contrast, keeps the page open.
                    await DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
                    Variables.g_salir = true;
                    await Navigation.PopModalAsync();
                }
            }
        }
        
    }

    /// <summary>
    /// Closes the page without saving and sets the same g_salir flag as the save paths.
    /// </summary>
    private async void Retornar_Clicked(object sender, EventArgs e)
    {
        Variables.g_salir = true;
        await Navigation.PopModalAsync();
    }
}
