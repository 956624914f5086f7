/*
 * Loads semester settings from the server's OData endpoint when the page is built, copying them
 * into the shared Variables.paramSemestre and Variables.DirIp, and offers a button that opens a
 * WhatsApp chat. The constructor runs TraerSemestre on a pool thread and blocks until it finishes,
 * so the page exists only after the request ends. TraerSemestre checks connectivity first,
 * requests JSON and deserializes it into the nested ODataSemestre and clsSemestre types, whose
 * property names match the JSON keys.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System;
using VelbeDex.Utiles;
using Controls.UserDialogs.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using CommunityToolkit.Maui.Behaviors;

namespace VelbeDex.Views.AvisosYNotificaciones
{
    public partial class frmAvisosYNotificaciones : ContentPage
    {
        public frmAvisosYNotificaciones()
        {
            InitializeComponent();
            
            // Inside Task.Run, TraerSemestre's awaits resume on the thread pool, so the Wait below
            // blocks only the constructor's thread while the request runs.
            var t = Task.Run(async () =>
                    {
                        return await TraerSemestre();
                    });
            string mensaje;
            try
            {
                // Wait rethrows any exception from TraerSemestre wrapped in an AggregateException,
                // which is caught below.
                t.Wait();
                mensaje = t.Result;
            }
            catch (AggregateException)
            {
                mensaje = "0";
                UserDialogs.Instance.Alert("No se pudo obtener la información. Intente mas tarde");
            }
            
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        

        public async Task<string> TraerSemestre()
        {
            // Without a connection the request is skipped entirely and the alert below is shown
            // instead.
            if (new Tareas().internetActive() == true)
            {
                // BaseAddress ends with a slash, so the relative request "app_semestreOData"
                // resolves to rutaServidor + "RestApi/oData/app_semestreOData".
                string baseUrl = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
                HttpClient cliente = new HttpClient
                {
                    BaseAddress = new Uri(baseUrl)
                };
                // Asks the server for a JSON reply, which is the format JsonConvert parses below.
                cliente.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                string request = "app_semestreOData";

                HttpResponseMessage response = await cliente.GetAsync(request);
                // Runs only after GetAsync has completed. An error status stops here, so an
                // error body never reaches the deserializer.
                if (!response.IsSuccessStatusCode)
                    return "0";
                // Result blocks until the whole body has been read as a string.
                var json = response.Content.ReadAsStringAsync().Result;
                // JSON keys absent from the reply leave their property at its default: 0 for an
                // int and null for a string.
                var ODataObject = JsonConvert.DeserializeObject<ODataSemestre>(json);
                if (ODataObject?.value == null || ODataObject.value.Count == 0)
                    return "0";

                // Only the first row of the OData "value" list is used. A null body, missing
                // "value" or empty list returns "0" above.
                Variables.paramSemestre.deriva = ODataObject.value[0].deriva;
                Variables.paramSemestre.deuda= ODataObject.value[0].deuda;
                Variables.paramSemestre.inscrito= ODataObject.value[0].inscrito;
                Variables.paramSemestre.materias= ODataObject.value[0].materias;
                Variables.paramSemestre.programadoapp= ODataObject.value[0].programadoapp;
                Variables.paramSemestre.reingresante= ODataObject.value[0].reingresante;
                Variables.paramSemestre.semestre= ODataObject.value[0].semestre;
                Variables.paramSemestre.ipqr = ODataObject.value[0].ipqr;
                Variables.paramSemestre.ipapp = ODataObject.value[0].ipapp;
                Variables.paramSemestre.habilitaBMSC = ODataObject.value[0].habilitaBMSC;
                // DirIp receives the same ipapp value that was just stored in paramSemestre.ipapp.
                Variables.DirIp = ODataObject.value[0].ipapp;

                // An empty string means the settings were loaded, and "0" means no connection was
                // found or the server gave no usable data. The constructor stores this result but does not read it.
                return "";
            }
            else
            {
                UserDialogs.Instance.Alert("No tiene conexión a Internet. Intente mas tarde");
                return "0";
            }

        }


        private async void tbWp_Clicked(object sender, EventArgs e)
        {

            var numero = "+15550100000";
            var mensaje = "";

            var url = $"https://wa.me/{numero}?text={Uri.EscapeDataString(mensaje)}";
                try
                {
                    await Launcher.OpenAsync(new Uri(url));
                }
                catch (Exception ex)
                {
                    // If the system cannot open the link, the exception message is shown to the
                    // user instead.
                    await Application.Current.MainPage.DisplayAlert("Error", "No se pudo abrir WhatsApp: " + ex.Message, "OK");
                }
            }
     
        /// <summary>
        /// Mirrors the OData envelope, in which the rows arrive in a list under the "value" key.
        /// </summary>
        public class ODataSemestre
        {
            public List<clsSemestre> value { get; set; }
        }
        /// <summary>
        /// One semester row. TraerSemestre deserializes id, semestre_encuestas and qr, but does not
        /// copy them into Variables.
        /// </summary>
        public class clsSemestre
        {
            public int id { get; set; }
            public string semestre { get; set; }
            public int deriva { get; set; }
            public int materias { get; set; }
            public int inscrito { get; set; }
            public int reingresante { get; set; }
            public int programadoapp { get; set; }
            public int deuda { get; set; }
            public string semestre_encuestas { get; set; }
            public int qr { get; set; }
            public string ipqr { get; set; }
            public string ipapp { get; set; }
            public int habilitaBMSC { get; set; }
        }
    }
}
