/*
 * Loads and edits the signed-in contact's personal data on a MAUI page. When the page is built it
 * checks connectivity and asks an OData endpoint for the newest monitor record matching the global
 * contact and condo ids. It then reads cached personal fields from a local Temporal table and
 * fills both the form and the shared Variables globals from these two sources. Saving copies the
 * form back into those globals and runs two Tareas update calls one after the other, using the
 * stored monitor key and Server value. It then reports the outcome and navigates to the
 * Notificaciones route. The checkbox handler switches between editing the phone and saving.
 */
using VelbeDex.Datos;
using VelbeDex.Datos.Tablas;
using VelbeDex.Utiles;
using Newtonsoft.Json;
using static VelbeDex.Utiles.Tareas;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Application = Microsoft.Maui.Controls.Application;
using Syncfusion.Maui.Inputs;
using System.Net.Http.Headers;
using Controls.UserDialogs.Maui;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.ApplicationModel;
using System.Net.Http;

namespace VelbeDex.Views.DatosPersonales
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmDatosPersonales : ContentPage
    {
        /// <summary>
        /// Envelope for an OData JSON response whose value array holds vt_alumnos rows; the
        /// attribute maps the dotted odata.metadata key onto Metadata.
        /// </summary>
        public class ODataAlumnos
        {
            [JsonProperty("odata.metadata")]
            public string Metadata { get; set; }
            public List<vt_alumnos> value { get; set; }

            public ODataAlumnos() { }
        }

        /// <summary>
        /// Key of the monitor record loaded by CargarDatos, later passed to ActualizarCelular when
        /// saving; it is 0 when the response has no rows.
        /// </summary>
        public int ClaveCndMonitor;
        /// <summary>
        /// Set to "Viejo" only when the first query returns no rows; otherwise it keeps its default
        /// and is passed as it stands to ActualizarCelular.
        /// </summary>
        public string Server;
        public string Descripcion;

        public frmDatosPersonales()
        {
            InitializeComponent();
            // Starts the async load without awaiting it, so the constructor returns before the
            // form is filled; CargarDatos enables the save button at its end.
            CargarDatos(null, null);
        }

        private async void CargarDatos(object sender, EventArgs e)
        {
            // With no connectivity the method only shows an alert and leaves the form unfilled.
            bool Net2 = new Tareas().internetActive();

            if (Net2 == true)
            {
                UserDialogs.Instance.Loading("Recuperando datos personales..");

                await Task.Delay(2000); // 2 seconds


                //BUSCAR CELULAR
                string apiBaseUrlI = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";

                HttpClient httpClientI = new HttpClient();
                httpClientI.BaseAddress = new System.Uri(apiBaseUrlI);
                httpClientI.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));


                // With g_idcont 15 and g_condo 3 this becomes ...?$filter=idcont eq '15' and
                // idcondo eq 3&$orderby=fecha desc&$top=1, which selects the single newest record;
                // idcont is quoted as a string, idcondo is not.
                string TipoInc = "Cnd_MonitorTrxOData?$filter=idcont eq " +
                                    "'" + Variables.g_idcont.ToString() + "'" +
                                    " and idcondo eq " + Variables.g_condo.ToString() +
                                    "&$orderby=fecha desc" +
                                    "&$top=1";

                Tareas.ODataCnd_MonitorTrx dataTipoInc = null;
                // A network or JSON failure and a non-success status code all leave dataTipoInc
                // null, and the check below turns that into a connection error alert.
                try
                {
                    HttpResponseMessage responseTipoInc = await httpClientI.GetAsync(TipoInc);
                    if (responseTipoInc.IsSuccessStatusCode)
                    {
                        string resultTipoInc = await responseTipoInc.Content.ReadAsStringAsync();
                        dataTipoInc = JsonConvert.DeserializeObject<Tareas.ODataCnd_MonitorTrx>(resultTipoInc);
                    }
                }
                catch (Exception)
                {
                    dataTipoInc = null;
                }

                // Hidden here so that every path after the request, including the early returns,
                // closes the loading indicator.
                UserDialogs.Instance.HideHud();

                if (dataTipoInc == null || dataTipoInc.value == null)
                {
                    await DisplayAlert("Mensaje", "Error en la conexión.", "Ok");
                    return;
                }

                // An empty result triggers a second request with the same query on a client
                // without the JSON Accept header; unlike the first request, this one deserializes
                // the body whatever the status code.
                if (dataTipoInc.value.Count() == 0)
                {
                    Server = "Viejo";

                    string apiBaseUrlI2 = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";

                    HttpClient httpClientI2 = new HttpClient();
                    httpClientI2.BaseAddress = new System.Uri(apiBaseUrlI2);
                    Tareas.ODataCnd_MonitorTrx dataTipoInc2 = null;
                    try
                    {
                        HttpResponseMessage responseTipoInc2 = await httpClientI2.GetAsync(TipoInc);
                        string resultTipoInc2 = await responseTipoInc2.Content.ReadAsStringAsync();
                        dataTipoInc2 = JsonConvert.DeserializeObject<Tareas.ODataCnd_MonitorTrx>(resultTipoInc2);
                    }
                    catch (Exception)
                    {
                        dataTipoInc2 = null;
                    }

                    if (dataTipoInc2 == null || dataTipoInc2.value == null)
                    {
                        await DisplayAlert("Mensaje", "Error en la conexión.", "Ok");
                        return;
                    }

                    // The key is taken only when the newest record is an IngresoApp entry; the
                    // null-conditional keeps an empty value list from throwing here.
                    if (dataTipoInc2.value.FirstOrDefault()?.Descripcion == "IngresoApp")
                    {
                        ClaveCndMonitor = dataTipoInc2.value.ElementAt(0).Clave;

                    }

                    // From here on the second response is the source for the form fields.
                    dataTipoInc = dataTipoInc2;
                }
                else
                {
                    if (dataTipoInc.value.ElementAt(0).Descripcion == "IngresoApp")
                    {
                        ClaveCndMonitor = dataTipoInc.value.ElementAt(0).Clave;

                    }
                }

                Glb_AdOrganiCRUD ad = new Glb_AdOrganiCRUD();

                IEnumerable<Temporal> tem;

                tem = ad.Get_Temporal();

                // The globals are filled only when the cached table has a row; otherwise they keep
                // their earlier values, including the address.
                if (tem.Count() != 0)
                {
                    Variables.g_nombre = tem.ElementAt(0).NOMBRE;
                    Variables.g_agd_telf1 = tem.ElementAt(0).agd_telf1;
                    Variables.g_agd_telf2 = tem.ElementAt(0).agd_telf2;
                    Variables.g_email = tem.ElementAt(0).Email;
                    Variables.g_celular = tem.ElementAt(0).Telefono.ToString();
                    Variables.g_direccion = dataTipoInc.value.FirstOrDefault()?.Direccion;

                }

                // Phone and email are shown from the server record, while name, address and
                // landlines come from the globals; FirstOrDefault with ?. leaves a field null when
                // the list is empty.
                txtCelular.Text = dataTipoInc.value.FirstOrDefault()?.Celular;
                txtNombre.Text = Variables.g_nombre;
                txtDireccion.Text = Variables.g_direccion;
                txtTelefono1.Text = Variables.g_agd_telf1;
                txtTelefono2.Text = Variables.g_agd_telf2;
                txtEmail.Value = dataTipoInc.value.FirstOrDefault()?.Email;
                // Replaces the key chosen above with the newest record's key whatever its
                // Descripcion, or with 0 when there are no rows.
                ClaveCndMonitor = dataTipoInc.value.FirstOrDefault()?.Clave ?? 0;
                btnGrabar.IsEnabled = true;
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Mensaje", "No existe conexión a Internet.", "Ok");
            }
        }

        private void btnValidar_Clicked(object sender, EventArgs e)
        {
            SendOTP(null, null);
        }

        private async void SendOTP(object sender, EventArgs e)
        {
        }

        private void btnCancelar_Clicked(object sender, EventArgs e)
        {
            Salir();
        }

        /// <summary>
        /// The leading // makes this an absolute Shell route, so the navigation stack is replaced
        /// by the Notificaciones page.
        /// </summary>
        private async void Salir()
        {
            await Shell.Current.GoToAsync("//Notificaciones");
        }

        private void btnGrabar_Clicked(object sender, EventArgs e)
        {
            Grabar();
        }

        private async void Grabar()
        {
            // Null email and phone become empty strings first, so the phone's ToString below has a
            // value to work on.
            if (txtEmail.Value == null)
            {
                txtEmail.Value = "";
            }

            if (txtCelular.Text == null)
            {
                txtCelular.Text = "";
            }

            Variables.g_celular = txtCelular.Text.ToString();
            Variables.g_direccion = txtDireccion.Text;
            Variables.g_agd_telf1 = txtTelefono1.Text;
            Variables.g_agd_telf2 = txtTelefono2.Text;

            if (txtEmail.Value == null)
            {
                Variables.g_email = "";

            }
            else
            {
                Variables.g_email = txtEmail.Value.ToString();
            }


            UserDialogs.Instance.Loading("Actualizando datos personales..");

            await Task.Delay(2000); // 2 seconds


            // Each update runs on the thread pool and is waited on synchronously, so the UI thread
            // blocks until both finish; t1's integer result picks the message, and t2's result is
            // not read.
            Tareas tareas = new Tareas();

            var t1 = Task.Run(() => tareas.ActualizarCelular(ClaveCndMonitor, Server, true));
            t1.Wait();
            int result = t1.Result;

            var t2 = Task.Run(() => tareas.ActualizarCelularServDatos(Variables.g_celular, Variables.g_idcont.ToString(),true));
            t2.Wait();

            UserDialogs.Instance.HideHud();

            // A 0 from ActualizarCelular counts as success and any other value shows the
            // connection error; the page navigates away in both cases.
            if (result == 0)
            {
                await this.DisplayAlert("Welnerix", "Los datos fueron actualizados.", "OK");
            }
            else
            {
                await this.DisplayAlert("Welnerix", "Error en la conexión.", "OK");
            }



            await Shell.Current.GoToAsync("//Notificaciones");

        }

        /// <summary>
        /// Ticking the box unlocks phone editing and its button and disables saving; unticking
        /// reverses the controls but leaves g_ActualizaCelular true once it has been set.
        /// </summary>
        private void Habiltar_CheckedChanged(Object sender, Microsoft.Maui.Controls.CheckedChangedEventArgs e)
        {
            if (Habiltar.IsChecked == true)
            {
                txtCelular.IsEnabled = true;
                btnCelular.IsEnabled = true;
                btnGrabar.IsEnabled = false;
                Variables.g_ActualizaCelular = true;
            }
            else
            {
                txtCelular.IsEnabled = false;
                btnCelular.IsEnabled = false;
                btnGrabar.IsEnabled = true;
            }
        }
    }

}
