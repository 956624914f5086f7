/*
 * Code-behind for a modal questionnaire page that loads up to eighteen type-11 questions from an
 * OData service, lets the user answer them and posts the answers as one JSON record.
 * CargarEncuestaCalidad reveals and labels only the controls whose key matches a returned
 * question, so control visibility is what records which questions exist. Guardar_Clicked checks
 * every visible answer control and copies each selection into the class's r211…r2118 fields. Only
 * when every visible question has an answer does it call GuardarEncuesta, which asks for
 * confirmation and sends those fields as d1…d18. Every path that closes the page sets
 * Variables.g_salir to true first.
 */
using VelbeDex.Datos.Tablas;
using VelbeDex.ServicioWCFALL;
using VelbeDex.Utiles;
using Controls.UserDialogs.Maui;
using DevExpress.Maui.Editors;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Threading;
using static VelbeDex.Utiles.Alertas;

namespace VelbeDex.Views.Encuestas;

public partial class frmAutoEvaluacionDocenteV3 : ContentPage
{
	/// <summary>
	/// Fetches the questions and fills the page, returning 1 whenever it finishes, whether or not
	/// any question was shown. A failed request, a timeout or a body that is not valid JSON throws
	/// out of the method instead, because nothing here catches exceptions.
	/// </summary>
	public async Task<int> CargarEncuestaCalidad()
	{

        string Usql;
        // Base address of the OData service; the relative query below is resolved against it.
        string IPAPIServices = "http://203.0.113.10/RestApi/oData/";

        // The query keeps only rows with idTipo 11 and a non-empty Pregunta, sorted by Orden.
        // Sorting only changes the loop order, because each row goes to a fixed set of controls
        // chosen by its key, not by its position.
        Usql = "vtPreguntasOData?$filter=idTipo eq 11 and Pregunta ne ''&$orderby=Orden";
        HttpClient client = new HttpClient();
        client.BaseAddress = new Uri(IPAPIServices);
        // If the 20-second limit passes, GetAsync throws rather than returning a response.
        client.Timeout = TimeSpan.FromSeconds(20);
        client.DefaultRequestHeaders
        .Accept
        .Add(new MediaTypeWithQualityHeaderValue("application/json"));//ACCEPT header

        string servicio = Usql.Trim();
        HttpResponseMessage response = await client.GetAsync(servicio);

        // The body is read whatever the status code, so a non-empty error body also reaches the
        // deserializer.
        string enviado = response.Content.ReadAsStringAsync().Result;

        // On an empty body nothing below runs: the buttons and all question controls keep their
        // current visibility, and the method still returns 1.
        if (enviado != "")
        {
            ODataPreguntaEncuestas odata = JsonConvert.DeserializeObject<ODataPreguntaEncuestas>(enviado);
            int total = odata.value.Count();

            // The Retornar and Guardar buttons are shown as soon as a non-empty reply arrives,
            // even if no row matches any key.
            Retornar.IsVisible = true;
            Guardar.IsVisible = true;

            for (int i = 0; i < total; i++)
            {

                // Rows with blank or whitespace-only text are skipped even though the query
                // already excludes empty ones.
                if (odata.value[i].Pregunta.Trim() != "")
                {
                    // Each row's key is the digits of idTipo, idDimension and nroPregunta joined
                    // as text, not added. For example idTipo 11, idDimension 1 and nroPregunta 1
                    // give "11" + "1" + "1" = "1111", which selects the 211 controls. A row whose
                    // key matches none of the eighteen checks is dropped without showing anything.
                    // When a key matches, the O, P and T controls receive Orden, nroPregunta and
                    // Pregunta. B, G and R become visible, and R's visibility is what
                    // Guardar_Clicked later uses to decide whether the question must be answered.
                    if(odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "1111")
                    {
                        B211.IsVisible = true;
                        G211.IsVisible = true;
                        R211.IsVisible = true;
                        O211.Text = odata.value[i].Orden.ToString();
                        P211.Text = odata.value[i].nroPregunta.ToString();
                        T211.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "1112")
                    {
                        B212.IsVisible = true;
                        G212.IsVisible = true;
                        R212.IsVisible = true;
                        O212.Text = odata.value[i].Orden.ToString();
                        P212.Text = odata.value[i].nroPregunta.ToString();
                        T212.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "1113")
                    {
                        B213.IsVisible = true;
                        G213.IsVisible = true;
                        R213.IsVisible = true;
                        O213.Text = odata.value[i].Orden.ToString();
                        P213.Text = odata.value[i].nroPregunta.ToString();
                        T213.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "1114")
                    {
                        B214.IsVisible = true;
                        G214.IsVisible = true;
                        R214.IsVisible = true;
                        O214.Text = odata.value[i].Orden.ToString();
                        P214.Text = odata.value[i].nroPregunta.ToString();
                        T214.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "1115")
                    {
                        B215.IsVisible = true;
                        G215.IsVisible = true;
                        R215.IsVisible = true;
                        O215.Text = odata.value[i].Orden.ToString();
                        P215.Text = odata.value[i].nroPregunta.ToString();
                        T215.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "1116")
                    {
                        B216.IsVisible = true;
                        G216.IsVisible = true;
                        R216.IsVisible = true;
                        O216.Text = odata.value[i].Orden.ToString();
                        P216.Text = odata.value[i].nroPregunta.ToString();
                        T216.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "1117")
                    {
                        B217.IsVisible = true;
                        G217.IsVisible = true;
                        R217.IsVisible = true;
                        O217.Text = odata.value[i].Orden.ToString();
                        P217.Text = odata.value[i].nroPregunta.ToString();
                        T217.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "1118")
                    {
                        B218.IsVisible = true;
                        G218.IsVisible = true;
                        R218.IsVisible = true;
                        O218.Text = odata.value[i].Orden.ToString();
                        P218.Text = odata.value[i].nroPregunta.ToString();
                        T218.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "1119")
                    {
                        B219.IsVisible = true;
                        G219.IsVisible = true;
                        R219.IsVisible = true;
                        O219.Text = odata.value[i].Orden.ToString();
                        P219.Text = odata.value[i].nroPregunta.ToString();
                        T219.Text = odata.value[i].Pregunta;
                    }
                    // From question 10 on the key has five characters: idTipo 11, idDimension 1
                    // and nroPregunta 10 give "11110", which selects the 2110 controls.
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "11110")
                    {
                        B2110.IsVisible = true;
                        G2110.IsVisible = true;
                        R2110.IsVisible = true;
                        O2110.Text = odata.value[i].Orden.ToString();
                        P2110.Text = odata.value[i].nroPregunta.ToString();
                        T2110.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "11111")
                    {
                        B2111.IsVisible = true;
                        G2111.IsVisible = true;
                        R2111.IsVisible = true;
                        O2111.Text = odata.value[i].Orden.ToString();
                        P2111.Text = odata.value[i].nroPregunta.ToString();
                        T2111.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "11112")
                    {
                        B2112.IsVisible = true;
                        G2112.IsVisible = true;
                        R2112.IsVisible = true;
                        O2112.Text = odata.value[i].Orden.ToString();
                        P2112.Text = odata.value[i].nroPregunta.ToString();
                        T2112.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "11113")
                    {
                        B2113.IsVisible = true;
                        G2113.IsVisible = true;
                        R2113.IsVisible = true;
                        O2113.Text = odata.value[i].Orden.ToString();
                        P2113.Text = odata.value[i].nroPregunta.ToString();
                        T2113.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "11114")
                    {
                        B2114.IsVisible = true;
                        G2114.IsVisible = true;
                        R2114.IsVisible = true;
                        O2114.Text = odata.value[i].Orden.ToString();
                        P2114.Text = odata.value[i].nroPregunta.ToString();
                        T2114.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "11115")
                    {
                        B2115.IsVisible = true;
                        G2115.IsVisible = true;
                        R2115.IsVisible = true;
                        O2115.Text = odata.value[i].Orden.ToString();
                        P2115.Text = odata.value[i].nroPregunta.ToString();
                        T2115.Text = odata.value[i].Pregunta;
                    }

                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "11116")
                    {
                        B2116.IsVisible = true;
                        G2116.IsVisible = true;
                        R2116.IsVisible = true;
                        O2116.Text = odata.value[i].Orden.ToString();
                        P2116.Text = odata.value[i].nroPregunta.ToString();
                        T2116.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "11117")
                    {
                        B2117.IsVisible = true;
                        G2117.IsVisible = true;
                        R2117.IsVisible = true;
                        O2117.Text = odata.value[i].Orden.ToString();
                        P2117.Text = odata.value[i].nroPregunta.ToString();
                        T2117.Text = odata.value[i].Pregunta;
                    }
                    if (odata.value[i].idTipo.ToString() + odata.value[i].idDimension.ToString() + odata.value[i].nroPregunta.ToString() == "11118")
                    {
                        B2118.IsVisible = true;
                        G2118.IsVisible = true;
                        R2118.IsVisible = true;
                        O2118.Text = odata.value[i].Orden.ToString();
                        P2118.Text = odata.value[i].nroPregunta.ToString();
                        T2118.Text = odata.value[i].Pregunta;
                    }
                }



            }



        }


        // The result is a constant, so it tells the caller nothing about how many questions were
        // shown.
        return 1;

    }

    /// <summary>
    /// Validates the answers before saving. Only visible R controls are checked, so questions that
    /// CargarEncuestaCalidad never showed are neither required nor copied.
    /// </summary>
    private async void Guardar_Clicked(object sender, EventArgs e)
    {
        // encontro stays true only if every visible question has a selection. cuartoPoreween holds
        // the number of the unanswered question as text.
        bool encontro = true;
        string cuartoPoreween = "";
        if (R211.IsVisible)
        {
            // SelectedIndex is -1 when nothing is selected. A selection is stored as index + 1, so
            // the first option is saved as 1, the second as 2, and so on.
            if (R211.SelectedIndex >= 0)
            { r211 = R211.SelectedIndex + 1; }
            else { cuartoPoreween = "1"; encontro = false;}      
        }
        if (R212.IsVisible)
        {
            if (R212.SelectedIndex >= 0)
            { r212 = R212.SelectedIndex + 1; }
            else { cuartoPoreween = "2"; encontro = false; } 
        }
        if (R213.IsVisible)
        {
            if (R213.SelectedIndex >= 0)
            { r213 = R213.SelectedIndex + 1; }
            else { cuartoPoreween = "3"; encontro = false; } 
        }
        if (R214.IsVisible)
        {
            if (R214.SelectedIndex >= 0)
            { r214 = R214.SelectedIndex + 1; }
            else { cuartoPoreween = "4"; encontro = false; }
        }
        if (R215.IsVisible)
        {
            if (R215.SelectedIndex >= 0)
            { r215 = R215.SelectedIndex + 1; }
            else { cuartoPoreween = "5"; encontro = false; }
        }

        if (R216.IsVisible)
        {
            if (R216.SelectedIndex >= 0)
            { r216 = R216.SelectedIndex + 1; }
            else { cuartoPoreween = "6"; encontro = false; }
        }
        if (R217.IsVisible)
        {
            if (R217.SelectedIndex >= 0)
            { r217 = R217.SelectedIndex + 1; }
            else { cuartoPoreween = "7"; encontro = false; }
        }
        if (R218.IsVisible)
        {
            if (R218.SelectedIndex >= 0)
            { r218 = R218.SelectedIndex + 1; }
            else { cuartoPoreween = "8"; encontro = false; }
        }
        if (R219.IsVisible)
        {
            if (R219.SelectedIndex >= 0)
            { r219 = R219.SelectedIndex + 1; }
            else { cuartoPoreween = "9"; encontro = false; }
        }
        if (R2110.IsVisible)
        {
            if (R2110.SelectedIndex >= 0)
            { r2110 = R2110.SelectedIndex + 1; }
            else { cuartoPoreween = "10"; encontro = false; }
        }

        if (R2111.IsVisible)
        {
            if (R2111.SelectedIndex >= 0)
            { r2111 = R2111.SelectedIndex + 1; }
            else { cuartoPoreween = "11"; encontro = false; }
        }
        if (R2112.IsVisible)
        {
            if (R2112.SelectedIndex >= 0)
            { r2112 = R2112.SelectedIndex + 1; }
            else { cuartoPoreween = "12"; encontro = false; }
        }
        if (R2113.IsVisible)
        {
            if (R2113.SelectedIndex >= 0)
            { r2113 = R2113.SelectedIndex + 1; }
            else { cuartoPoreween = "13"; encontro = false; }
        }
        if (R2114.IsVisible)
        {
            if (R2114.SelectedIndex >= 0)
            { r2114 = R2114.SelectedIndex + 1; }
            else { cuartoPoreween = "14"; encontro = false; }
        }
        if (R2115.IsVisible)
        {
            if (R2115.SelectedIndex >= 0)
            { r2115 = R2115.SelectedIndex + 1; }
            else { cuartoPoreween = "15"; encontro = false; }
        }
        if (R2116.IsVisible)
        {
            if (R2116.SelectedIndex >= 0)
            { r2116 = R2116.SelectedIndex + 1; }
            else { cuartoPoreween = "16"; encontro = false; }
        }
        if (R2117.IsVisible)
        {
            if (R2117.SelectedIndex >= 0)
            { r2117 = R2117.SelectedIndex + 1; }
            else { cuartoPoreween = "17"; encontro = false; }
        }
        if (R2118.IsVisible)
        {
            if (R2118.SelectedIndex >= 0)
            { r2118 = R2118.SelectedIndex + 1; }
            else { cuartoPoreween = "18"; encontro = false; }
        }

        // Each unanswered question overwrites cuartoPoreween, so the value left is the last
        // unanswered one in order. For example, with questions 3 and 7 unanswered it is "7", the
        // default branch runs and the alert text ends in "7".
        if (encontro == false)
        {
            switch (cuartoPoreween)
            {
                case "hora":
                    await DisplayAlert("Welnerix", "La Hora de Inicio debe ser menor que la Hora de Finalización", "Ok");
                    break;
                case "1999":
                    await DisplayAlert("Welnerix", "Debe ingresar la Hora de Inicio", "Ok");
                    break;
                case "22999":
                    await DisplayAlert("Welnerix", "Debe ingresar la hora de Finalización" + cuartoPoreween, "Ok");
                    break;
                default:
                    await DisplayAlert("Welnerix", "Falta responder la pregunta:" + cuartoPoreween, "Ok");
                    break;
            }
        }
        else
        {
            // Not awaited, so this handler returns while the confirmation dialog is still open.
            GuardarEncuesta();
        }


    }

    /// <summary>
    /// Confirms the save, then posts the answers collected by Guardar_Clicked and closes the page.
    /// It relies on the r211…r2118 fields having just been filled by that handler.
    /// </summary>
    private async void GuardarEncuesta()
    {
        bool answer = await DisplayAlert("Welnerix", "Desea grabar la encuesta ?", "Aceptar", "Cancelar");
        if (answer == false)
        {
            return;
        }

        Tareas tarea = new Tareas();
        // If the connectivity check reports false, the method ends with no message, no save, and
        // the page still open.
        bool actualInternet = tarea.internetActive();

        if (answer == true && actualInternet)
        {
            UserDialogs.Instance.Loading("Guardando encuestas... ");

            // Fields not tied to a question are fixed values. idTipo is 11, matching the query
            // that loaded the questions; estado and modulo are 0; and the text fields are empty.
            // agd_docente is int.Parse of _agd_docente, which throws if that text is not an
            // integer, while agd_evaluador gets the same value as text. d1 to d18 take r211 to
            // r2118 in order, so a hidden question sends whatever its field already held.
            var data = new clsAutoevalacionDocenteV2
            {
                estado = 0,
                agd_docente = int.Parse(_agd_docente),
                crr_codigo = Variables.g_crr_codigo,
                fecha = DateTime.Now,
                idTipo = 11,
                mat_codigo = "",
                modulo = 0,
                sem_codigo=_sem_codigo,
                grp_grupo="",
                agd_evaluador=_agd_docente,
                horario="",
                d1= r211, d2 = r212, d3 = r213, d4 = r214, d5 = r215, d6 = r216, d7 = r217, d8 = r218, d9 = r219, d10 = r2110, 
                d11 = r2111, d12 = r2112, d13 = r2113, d14 = r2114, d15 = r2115, d16 = r2116,
                d17 = r2117, d18 = r2118
            };

            // The endpoint comes from Variables.IPApi, not from the address used to load the
            // questions.
            Uri RequestUri = new Uri(Variables.IPApi + "AutoEvaluacionDocenteV2");

            HttpClient client = new HttpClient();

            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // The Host header is set to match the request URI's host.
            client.DefaultRequestHeaders.Host = RequestUri.Host;


            var js = new System.Runtime.Serialization.Json.
             DataContractJsonSerializer(data.GetType());
            var ms = new MemoryStream();

            js.WriteObject(ms, data);
            // Writing leaves the stream at its end, so it is rewound; otherwise ReadToEnd would
            // return an empty string and an empty body would be posted.
            ms.Position = 0;

            StreamReader sr = new StreamReader(ms);
            // The DataContract serializer's JSON text is wrapped as a UTF-8 string body with the
            // application/json media type.
            var httpContent = new StringContent(sr.ReadToEnd(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response;
            try
            {
                // Only exceptions thrown by the send or the body read are caught below. An HTTP
                // error status returns normally and is handled after the try block.
                response = await client.PostAsync(RequestUri, httpContent);
                string enviado = response.Content.ReadAsStringAsync().Result;
            }
            catch (Exception)
            {
                // The loading indicator is hidden before the alert. On this path the page stays
                // open, so the user can try saving again.
                UserDialogs.Instance.HideHud();
                await DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
                return;
            }
            UserDialogs.Instance.HideHud();
            // A success status and an error status both set g_salir and close the page; only the
            // alert text differs, so an error does not leave the page open for a retry.
            if (response.IsSuccessStatusCode)
            {
                await DisplayAlert("Welnerix", "La encuesta ha sido registrada.", "Ok");
                Variables.g_salir = true;
                await Navigation.PopModalAsync();
            }
            else
            {
                await DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
                Variables.g_salir = true;
                await Navigation.PopModalAsync();
            }

        }
    }
    /// <summary>
    /// Leaves without saving. It sets the same flag as a completed save, so code that reads g_salir
    /// cannot tell the two apart.
    /// </summary>
    private async void Retornar_Clicked(object sender, EventArgs e)
    {
        Variables.g_salir = true;
        await Navigation.PopModalAsync();
    }
}
