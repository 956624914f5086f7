/*
 * A modal page that loads survey questions from an OData endpoint, shows one prepared row of
 * controls for each question it recognises, checks the answers and posts them as an
 * EncuestasAlDocenteV2 record. The constructor stores the semester, docente and evaluador codes,
 * then runs CargarEncuestaCalidad to completion while a loading indicator is shown.
 * Guardar_Clicked copies picker selections into the fields r211 to r219, and GuardarEncuesta sends
 * them as d1 to d9 after the user confirms and a connectivity check passes. Saving, failing and
 * Retornar all set Variables.g_salir to true before popping the modal.
 */
using VelbeDex.Datos.Tablas;
using System.Text;
using Newtonsoft.Json.Linq;
using VelbeDex.Utiles;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using System.Threading;
using Controls.UserDialogs.Maui;

namespace VelbeDex.Views.Encuestas;
public partial class frmEvaluacionAlDocenteV2 : ContentPage
{
    /// <summary>
    /// Hold the constructor arguments until saving; _sem_codigo and _agd_evaluador are sent as they
    /// are, while _agd_docente is parsed to an int.
    /// </summary>
    string _sem_codigo = "", _agd_docente = "", _agd_evaluador = "";
    /// <summary>
    /// Answers are stored 1-based, so picker index 0 becomes 1. A field stays 0 for a question
    /// whose picker was never shown, and that 0 is what gets posted.
    /// </summary>
    int r211, r212, r213, r214, r215, r216, r217, r218, r219;

    /// <summary>
    /// The three codes are stored before the questions load. The load runs on a thread-pool task,
    /// and the constructor blocks on it, so rows are already shown or hidden when the page appears.
    /// </summary>
    public frmEvaluacionAlDocenteV2(string sem_codigo, string agd_docente, string agd_evaluador, string docente)
    {
        InitializeComponent();
        _sem_codigo = sem_codigo;
        _agd_docente = agd_docente;
        _agd_evaluador = agd_evaluador;
        // The indicator is hidden at the end of the constructor whether the load succeeded or
        // threw, because the catch below swallows the error.
        UserDialogs.Instance.ShowLoading("Cargando preguntas...");
        try
        {
            // Wait rethrows any failure of the task, such as a timeout or a deserialization error,
            // wrapped in an AggregateException; it is caught and ignored, so the page opens with
            // no question rows made visible.
            Task.Run(() => CargarEncuestaCalidad()).Wait();
        }
        catch (AggregateException)
        {
        }
        UserDialogs.Instance.HideHud();
    }

    /// <summary>
    /// Fetches the question list, then makes visible each row whose suffix matches a question's key
    /// and fills that row's labels. It always returns 1.
    /// </summary>
    public async Task<int> CargarEncuestaCalidad()
    {
        string Link;
        // The base address ends in "RestApi/oData/"; the trailing slash lets the relative Link
        // resolve beneath it instead of replacing the last path segment.
        string http = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
        // OData query: questions of type 12 whose text is not empty, sorted by the Orden field.
        Link = "vtPreguntasOData?$filter=idTipo eq 12 and Pregunta ne ''&$orderby=Orden";
        var httpClient = new HttpClient();
        httpClient.BaseAddress = new Uri(http);
        // After 20 seconds the request throws, and the constructor's catch absorbs it.
        httpClient.Timeout = TimeSpan.FromSeconds(20);
        httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

        // The body is read without checking the status code, so a non-empty error body also goes
        // on to deserialization.
        var json = (await httpClient.GetAsync(Link.Trim())).Content.ReadAsStringAsync().Result;
        // An empty body skips all matching, and Retornar and Guardar keep their initial
        // visibility.
        if (json != "")
        {
            var dataReceiveData = Newtonsoft.Json.JsonConvert.DeserializeObject<ODataPreguntaEncuestas>(json);
            int i;
            int Contador;
            Contador = dataReceiveData.value.Count();
            // Both buttons become visible as soon as a non-empty body arrives, even if no question
            // matches a row.
            Retornar.IsVisible = true;
            Guardar.IsVisible = true;
            for (i = 0; i < Contador; i++)
            {
                // Questions whose text is blank after trimming are skipped.
                if (dataReceiveData.value[i].Pregunta.Trim() != "")
                {
                    // The key is the plain string join of idTipo, idDimension and nroPregunta; for
                    // example 12, 1 and 1 give "1211". Different triples can give the same key,
                    // such as 1, 21 and 1. On a match, the B, G and R controls with that suffix
                    // are made visible, and O, P and T receive Orden, nroPregunta and the question
                    // text.
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "1211")
                    {
                        B211.IsVisible = true;
                        G211.IsVisible = true;
                        R211.IsVisible = true;
                        O211.Text = dataReceiveData.value[i].Orden.ToString();
                        P211.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T211.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "1212")
                    {
                        B212.IsVisible = true;
                        G212.IsVisible = true;
                        R212.IsVisible = true;
                        O212.Text = dataReceiveData.value[i].Orden.ToString();
                        P212.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T212.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "1213")
                    {
                        B213.IsVisible = true;
                        G213.IsVisible = true;
                        R213.IsVisible = true;
                        O213.Text = dataReceiveData.value[i].Orden.ToString();
                        P213.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T213.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "1214")
                    {
                        B214.IsVisible = true;
                        G214.IsVisible = true;
                        R214.IsVisible = true;
                        O214.Text = dataReceiveData.value[i].Orden.ToString();
                        P214.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T214.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "1215")
                    {
                        B215.IsVisible = true;
                        G215.IsVisible = true;
                        R215.IsVisible = true;
                        O215.Text = dataReceiveData.value[i].Orden.ToString();
                        P215.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T215.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "1216")
                    {
                        B216.IsVisible = true;
                        G216.IsVisible = true;
                        R216.IsVisible = true;
                        O216.Text = dataReceiveData.value[i].Orden.ToString();
                        P216.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T216.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "1217")
                    {
                        B217.IsVisible = true;
                        G217.IsVisible = true;
                        R217.IsVisible = true;
                        O217.Text = dataReceiveData.value[i].Orden.ToString();
                        P217.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T217.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "1218")
                    {
                        B218.IsVisible = true;
                        G218.IsVisible = true;
                        R218.IsVisible = true;
                        O218.Text = dataReceiveData.value[i].Orden.ToString();
                        P218.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T218.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "1219")
                    {
                        B219.IsVisible = true;
                        G219.IsVisible = true;
                        R219.IsVisible = true;
                        O219.Text = dataReceiveData.value[i].Orden.ToString();
                        P219.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T219.Text = dataReceiveData.value[i].Pregunta;
                    }
                    // From here on the row suffix and the compared key differ: row 2110 matches
                    // the key "11110", and so on up to row 2118 with "11118".
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "11110")
                    {
                        B2110.IsVisible = true;
                        G2110.IsVisible = true;
                        R2110.IsVisible = true;
                        O2110.Text = dataReceiveData.value[i].Orden.ToString();
                        P2110.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T2110.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "11111")
                    {
                        B2111.IsVisible = true;
                        G2111.IsVisible = true;
                        R2111.IsVisible = true;
                        O2111.Text = dataReceiveData.value[i].Orden.ToString();
                        P2111.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T2111.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "11112")
                    {
                        B2112.IsVisible = true;
                        G2112.IsVisible = true;
                        R2112.IsVisible = true;
                        O2112.Text = dataReceiveData.value[i].Orden.ToString();
                        P2112.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T2112.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "11113")
                    {
                        B2113.IsVisible = true;
                        G2113.IsVisible = true;
                        R2113.IsVisible = true;
                        O2113.Text = dataReceiveData.value[i].Orden.ToString();
                        P2113.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T2113.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "11114")
                    {
                        B2114.IsVisible = true;
                        G2114.IsVisible = true;
                        R2114.IsVisible = true;
                        O2114.Text = dataReceiveData.value[i].Orden.ToString();
                        P2114.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T2114.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "11115")
                    {
                        B2115.IsVisible = true;
                        G2115.IsVisible = true;
                        R2115.IsVisible = true;
                        O2115.Text = dataReceiveData.value[i].Orden.ToString();
                        P2115.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T2115.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "11116")
                    {
                        B2116.IsVisible = true;
                        G2116.IsVisible = true;
                        R2116.IsVisible = true;
                        O2116.Text = dataReceiveData.value[i].Orden.ToString();
                        P2116.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T2116.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "11117")
                    {
                        B2117.IsVisible = true;
                        G2117.IsVisible = true;
                        R2117.IsVisible = true;
                        O2117.Text = dataReceiveData.value[i].Orden.ToString();
                        P2117.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T2117.Text = dataReceiveData.value[i].Pregunta;
                    }
                    if (dataReceiveData.value[i].idTipo.ToString() + dataReceiveData.value[i].idDimension.ToString() + dataReceiveData.value[i].nroPregunta.ToString() == "11118")
                    {
                        B2118.IsVisible = true;
                        G2118.IsVisible = true;
                        R2118.IsVisible = true;
                        O2118.Text = dataReceiveData.value[i].Orden.ToString();
                        P2118.Text = dataReceiveData.value[i].nroPregunta.ToString();
                        T2118.Text = dataReceiveData.value[i].Pregunta;
                    }
                }
            }
        }
        // The constructor does not inspect this value.
        return 1;
    }
    /// <summary>
    /// Checks R211 to R219 in order, and only the visible ones must have a selection. Each
    /// unanswered one overwrites StValor, so the message names the last one missed. For example,
    /// with 2 and 5 unanswered the alert says 5. Answered selections are copied into the fields
    /// even when validation fails.
    /// </summary>
    private async void Guardar_Clicked(object sender, EventArgs e)
    {
        bool Valida = true;
        string StValor = "";
        if (R211.IsVisible)
        {
            if (R211.SelectedIndex >= 0)
            {
                // SelectedIndex is -1 when nothing is chosen, which the check above rejects. Index
                // 0 is stored as 1.
                r211 = R211.SelectedIndex + 1;
            }
            else
            {
                StValor = "1";
                Valida = false;
            }
        }
        if (R212.IsVisible)
        {
            if (R212.SelectedIndex >= 0)
            {
                r212 = R212.SelectedIndex + 1;
            }
            else
            {
                StValor = "2";
                Valida = false;
            }
        }
        if (R213.IsVisible)
        {
            if (R213.SelectedIndex >= 0)
            {
                r213 = R213.SelectedIndex + 1;
            }
            else
            {
                StValor = "3";
                Valida = false;
            }
        }
        if (R214.IsVisible)
        {
            if (R214.SelectedIndex >= 0)
            {
                r214 = R214.SelectedIndex + 1;
            }
            else
            {
                StValor = "4";
                Valida = false;
            }
        }
        if (R215.IsVisible)
        {
            if (R215.SelectedIndex >= 0)
            {
                r215 = R215.SelectedIndex + 1;
            }
            else
            {
                StValor = "5";
                Valida = false;
            }
        }
        if (R216.IsVisible)
        {
            if (R216.SelectedIndex >= 0)
            {
                r216 = R216.SelectedIndex + 1;
            }
            else
            {
                StValor = "6";
                Valida = false;
            }
        }
        if (R217.IsVisible)
        {
            if (R217.SelectedIndex >= 0)
            {
                r217 = R217.SelectedIndex + 1;
            }
            else
            {
                StValor = "7";
                Valida = false;
            }
        }
        if (R218.IsVisible)
        {
            if (R218.SelectedIndex >= 0)
            {
                r218 = R218.SelectedIndex + 1;
            }
            else
            {
                StValor = "8";
                Valida = false;
            }
        }
        if (R219.IsVisible)
        {
            if (R219.SelectedIndex >= 0)
            {
                r219 = R219.SelectedIndex + 1;
            }
            else
            {
                StValor = "9";
                Valida = false;
            }
        }
        if (!Valida)
        {
            // In this method StValor is only set to a digit from "1" to "9", so the default branch
            // is the one that shows the alert.
            switch (StValor)
            {
                case "hora":
                    {
                        await this.DisplayAlert("Welnerix", "La Hora de Inicio debe ser menor que la Hora de Finalización", "Ok");
                        break;
                    }
                case "1999":
                    {
                        await this.DisplayAlert("Welnerix", "Debe ingresar la Hora de Inicio", "Ok");
                        break;
                    }
                case "22999":
                    {
                        await this.DisplayAlert("Welnerix", "Debe ingresar la hora de Finalización" + StValor, "Ok");
                        break;
                    }
                default:
                    {
                        await this.DisplayAlert("Welnerix", "Falta responder la pregunta:" + StValor, "Ok");
                        break;
                    }
            }
        }
        else
        {
            // Not awaited; GuardarEncuesta is async void and runs its own confirmation and network
            // dialogs after this handler returns.
            GuardarEncuesta();
        }
    }
    /// <summary>
    /// Asks for confirmation, builds the record from the stored codes and r-fields, serializes it
    /// to JSON and posts it. Success, a non-success status and an exception all end by setting
    /// Variables.g_salir and closing the page.
    /// </summary>
    private async void GuardarEncuesta()
    {
        var Grabar = await this.DisplayAlert("Welnerix", "Desea grabar la encuesta ?", "Aceptar", "Cancelar");
        // On Cancelar the page stays open with its selections kept, so the user can press Guardar
        // again.
        if (!Grabar)
        {
            return;
        }
        if (Grabar)
        {
            // When new Tareas().internetActive() returns false, nothing is shown and the page
            // stays open.
            if (new Tareas().internetActive())
            {
                UserDialogs.Instance.Loading("Guardando encuestas... ");
                try
                {
                // The try covers everything from building the record to closing the page, so any
                // exception in that span reaches the catch below, which hides the indicator.
                var encuesta = new EncuestasAlDocenteV2();

                //paso los datos a la tabla de encuestas estados
                
                encuesta.estado = 0;
                // Int32.Parse throws on a non-numeric or null _agd_docente. If that happens, the
                // loading dialog is hidden and the error message is shown.
                encuesta.agd_docente = Int32.Parse(_agd_docente);
                // The career code comes from the shared Variables state rather than from the
                // constructor arguments.
                encuesta.crr_codigo = Variables.g_crr_codigo;
                encuesta.fecha = System.DateTime.Now;
                // Type 12 matches the idTipo used in the question query. The course, group and
                // schedule fields are sent empty, and modulo is 0.
                encuesta.idTipo = 12;
                encuesta.mat_codigo = "";
                encuesta.modulo = 0;
                encuesta.sem_codigo = _sem_codigo;
                encuesta.grp_grupo = "";
                encuesta.agd_docente = Int32.Parse(_agd_docente);
                encuesta.agd_evaluador = _agd_evaluador;
                encuesta.horario = "";
                // d1 to d9 map one-to-one from r211 to r219.
                encuesta.d1 = r211;
                encuesta.d2 = r212;
                encuesta.d3 = r213;
                encuesta.d4 = r214;
                encuesta.d5 = r215;
                encuesta.d6 = r216;
                encuesta.d7 = r217;
                encuesta.d8 = r218;
                encuesta.d9 = r219;
                // The target is Variables.IPApi with the resource name appended directly, so IPApi
                // must already end with the separator the path needs.
                var uriEncabezado = new Uri(Variables.IPApi + "EncuestasAlDocenteV2");
                var http = new HttpClient();
                http.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                // The Host header is set explicitly to the target URI's host.
                http.DefaultRequestHeaders.Host = uriEncabezado.Host;
                var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(EncuestasAlDocenteV2));
                var stream = new MemoryStream();
                serializer.WriteObject(stream, encuesta);
                // The serializer leaves the stream positioned at its end; without the rewind,
                // ReadToEnd would return an empty string and an empty body would be posted.
                stream.Position = 0;
                var output = new StreamReader(stream).ReadToEnd();
                var content = new StringContent(output, Encoding.UTF8, "application/json");
                var response = await http.PostAsync(uriEncabezado, content);

                var contentResponse = response.Content.ReadAsStringAsync().Result;
                // The indicator is hidden before any alert, so the alert is not shown beneath it.
                UserDialogs.Instance.HideHud();
                if (response.IsSuccessStatusCode)
                {
                    await this.DisplayAlert("Welnerix", "La encuesta ha sido registrada.", "Ok");
                    // The App instance is sent through WeakReferenceMessenger under the token
                    // "CargarPrincipalEncuestasMess0", reaching recipients registered for that
                    // token. This happens only on success.
                    WeakReferenceMessenger.Default.Send((App)Application.Current, "CargarPrincipalEncuestasMess0"); //paso para que refrezque 
                    // Variables.g_salir is set true before the modal is popped, here and on every
                    // other exit from the page.
                    Variables.g_salir = true;
                    await Navigation!.PopModalAsync(true);
                }
                else
                {
                    // A non-success status gets the same generic message and also closes the page;
                    // the submitted answers are not kept.
                    await this.DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
                    Variables.g_salir = true;
                    await Navigation!.PopModalAsync(true);
                }
                }
                catch (Exception)
                {
                    UserDialogs.Instance.HideHud();
                    await this.DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
                    Variables.g_salir = true;
                    await Navigation!.PopModalAsync(true);
                }
            }
        }
    }
    /// <summary>
    /// Closes the page without saving, and sets Variables.g_salir to true just as the save paths
    /// do.
    /// </summary>
    private async void Retornar_Clicked(object sender, EventArgs e)
    {
        Variables.g_salir = true;
        await Navigation!.PopModalAsync(true);
    }
}
