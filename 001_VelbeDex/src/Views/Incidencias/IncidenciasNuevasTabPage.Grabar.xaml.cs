/*
 * Saves an incident from the form: it validates the input, then either creates a new record or
 * updates an existing one, sending it to the web API as JSON and keeping a local row through
 * Cnd_IncidenciasHDDB. For an existing record it first runs an OData query to load the server row,
 * which supplies the key LaClave and the unchanged field values. The create path builds Datum1,
 * derives IdIncidencia and cndClave from local queries, POSTs it, stores the local row with Token
 * "UP", and may call OneSignalPush depending on g_tipoPerso, type, subtype and Estado. With no
 * connectivity the row is stored locally with Token "STAND". State is shared through the static
 * Variables and through page fields such as sqlcnd_IncidenciasHD, LaClave, Cabeza, area and
 * cnd_IncidenciasHDdb.
 */
using VelbeDex.Datos.Tablas;
using VelbeDex.Datos;
using VelbeDex.Utiles;
using Microsoft.Maui.Controls;
using System;
using System.IO;
using System.Net.Http;
using System.Net;
using System.Linq;
using VelbeDex.Views.Login;
using Microsoft.Maui.Devices.Sensors;
using Controls.UserDialogs.Maui;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace VelbeDex.Views.Incidencias
{
    public partial class IncidenciasNuevasTabPage : ContentPage
    {
        /// <summary>
        /// Handler for the Grabar button. Each validation failure in the first block shows a
        /// message, re-enables Grabar and returns before any field is disabled or any request is
        /// sent. Because the method is async void, the awaited dialogs let the UI keep running
        /// while it is paused.
        /// </summary>
        public async void IncidenciasNuevasGrabar_OnClicked(object sender, EventArgs args)
        {
            // A g_tipoTrx below 900 selects the ordinary form, which needs a type, a
            // classification, a description and a privacy choice. A value of 900 or more selects
            // the special form, which needs only a description and a title, and whose type id
            // comes from g_tipoTrx itself.
            if (Variables.g_tipoTrx < 900)
            {
                if (PckTiposDeIncidencia.SelectedIndex == -1)
                {
                    await DisplayAlert("Sistema", "Debe seleccionar Tipo ", "Ok");
                    Grabar.IsEnabled = true;
                    return;
                }
                if (PckSubTiposDeIncidencia.SelectedIndex == -1)
                {
                    await DisplayAlert("Sistema", "Debe seleccionar Clasificacion ", "Ok");
                    Grabar.IsEnabled = true;
                    return;
                }
                if (string.IsNullOrEmpty(txtDescripcion.Text))
                {
                    await DisplayAlert("Sistema", "Debe ingresar la descripción del incidente", "Ok");
                    Grabar.IsEnabled = true;
                    return;
                }
                if (Privacidad.SelectedIndex == -1)
                {
                    await DisplayAlert("Sistema", "Debe seleccionar Privacidad ", "Ok");
                    Grabar.IsEnabled = true;
                    return;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(txtDescripcion.Text))
                {
                    await DisplayAlert("Sistema", "Debe ingresar la descripción", "Ok");
                    Grabar.IsEnabled = true;
                    return;
                }
                if (string.IsNullOrEmpty(titulo.Text))
                {
                    await DisplayAlert("Sistema", "Debe ingresar el titulo", "Ok");
                    Grabar.IsEnabled = true;
                    return;
                }
                // The type id becomes the transaction code. For example, g_tipoTrx 903 gives
                // r_idTipo 903, and the notification branches below test for that value.
                Variables.r_idTipo = Variables.g_tipoTrx;

                // The type description is looked up only when it is empty. VerificarTipoIncidencia
                // runs on a thread-pool task, and the handler blocks on Wait until the result is
                // stored.
                if (Variables.r_Descrip_Tipo == "")
                {
                    Tareas Xtar = new Tareas();
                    var task = Task.Run(() => Xtar.VerificarTipoIncidencia());
                    task.Wait();
                    Variables.r_Descrip_Tipo = task.Result;
                }

                Variables.r_Descrip_SubTipo = Variables.r_Descrip_SubTipo;
                // The special form forces privacy to index 0 in both the global and the picker.
                // The Roles lookup on the create path therefore reads row 0.
                Variables.g_indicePrivacidad = 0;
                Privacidad.SelectedIndex = 0;
            }

            // Inc is the payload that is serialized and POSTed for a new record. UpdInc collects
            // the fields for an update.
            Datum1 Inc = new Datum1();
            UpdDatum UpdInc = new UpdDatum();

            string IPApi = Variables.IPApi;
            // From here the form inputs are locked. Later failure paths re-enable only Grabar, so
            // the other inputs stay disabled.
            Grabar.IsEnabled = false;

            btnTitulo.IsEnabled = false;
            txtDescripcion.IsEnabled = false;
            lblTitulo.IsEnabled = false;
            dtFinalizacion.IsEnabled = false;
            Encargados.IsEnabled = false;
            titulo.IsEnabled = false;

            // theUri starts as the collection endpoint used for the POST. The update paths replace
            // it with Cnd_IncidenciasHD/ followed by LaClave.
            Uri theUri = new Uri(IPApi + "Cnd_IncidenciasHD");
            // A new record needs no server lookup. For an existing record the lookup runs only
            // when internetActive returns true. Otherwise sqlcnd_IncidenciasHD and LaClave keep
            // whatever values the page already held.
            if (Variables.r_esNuevo)
            {
                theUri = new Uri(IPApi + "Cnd_IncidenciasHD");
            }
            else if (new Tareas().internetActive())
            {
                UserDialogs.Instance.Loading("Actualizando... ");
                //Se obtiene el registro de IncidenciasHD a partir de la clave del password IncidenciasHD

                HttpClient cliente = new HttpClient();
                // The lookup uses the IPOdata base address, while the POST and PUT URIs are built
                // from IPApi.
                IPApi = Variables.IPOdata;
                cliente.BaseAddress = new Uri(IPApi);
                cliente.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The ids are joined into the filter without quotes. For example, g_idcont 5,
                // g_condo 12 and g_idIncidencia 40 give "Cnd_IncidenciasHDOdata?$filter=idCont eq
                // 5 and idCondo eq 12 and idIncidencia eq 40".
                string codigoURL = "Cnd_IncidenciasHDOdata?$filter=idCont eq " + Variables.g_idcont + " and idCondo eq " + Variables.g_condo + " and idIncidencia eq " + Variables.g_idIncidencia;
                HttpResponseMessage respuestaCabecera = await cliente.GetAsync(codigoURL);
                String st = respuestaCabecera.Content.ReadAsStringAsync().Result;
                // The parsed result goes into the page field sqlcnd_IncidenciasHD. The update
                // branch further down reads value[0] from it again.
                sqlcnd_IncidenciasHD = JsonConvert.DeserializeObject<ODataHD>(st);

                // A missing or empty value list ends the save with a message before value[0] is
                // read.
                if (sqlcnd_IncidenciasHD.value == null || !sqlcnd_IncidenciasHD.value.Any())
                {
                    UserDialogs.Instance.HideHud();
                    await DisplayAlert("Sistema", "No se encontró el registro en el servidor", "Ok");
                    Grabar.IsEnabled = true;
                    return;
                }
                // Only the first returned row is used. LaClave, taken from its cndClave, later
                // becomes the last segment of the PUT URI.
                if (sqlcnd_IncidenciasHD.value != null)
                {
                    //Se cargan todas las variables necesarias para hacer el Upd
                    LaClave = sqlcnd_IncidenciasHD.value[0].cndClave;
                    UpdInc.Cndclave = sqlcnd_IncidenciasHD.value[0].cndClave;
                    UpdInc.Descrip_SubTipo = sqlcnd_IncidenciasHD.value[0].Descrip_SubTipo;
                    UpdInc.Descrip_Tipo = sqlcnd_IncidenciasHD.value[0].Descrip_Tipo;
                    UpdInc.Estado = sqlcnd_IncidenciasHD.value[0].Estado;
                    // Picker index 0, 1 and 2 maps to Estado 1, 2 and 3. Any other index, such as
                    // -1 with nothing selected, keeps the Estado read from the server.
                    switch (Estados.SelectedIndex)
                    {
                        case 0:
                            UpdInc.Estado = 1;
                            break;
                        case 1:
                            UpdInc.Estado = 2;
                            break;
                        case 2:
                            UpdInc.Estado = 3;
                            break;
                    }
                    UpdInc.IdCondo = sqlcnd_IncidenciasHD.value[0].IdCondo;
                    UpdInc.IdCont = sqlcnd_IncidenciasHD.value[0].IdCont;
                    UpdInc.IdIncidencia = sqlcnd_IncidenciasHD.value[0].IdIncidencia;
                    UpdInc.IdIncidenciaidCont = sqlcnd_IncidenciasHD.value[0].IdIncidenciaIdCont;
                    UpdInc.IdSubTipo = sqlcnd_IncidenciasHD.value[0].IdSubTipo;
                    // Title, description and reply come from the form, trimmed. The remaining
                    // fields are copied from the server row so that the update carries them back
                    // unchanged.
                    UpdInc.Titulo = titulo.Text.Trim();
                    UpdInc.str_aux1 = txtDescripcion.Text.Trim();
                    UpdInc.str_aux5 = sqlcnd_IncidenciasHD.value[0].str_aux5;
                    UpdInc.str_aux4 = txtRespuesta.Text.Trim();
                    UpdInc.str_aux2 = sqlcnd_IncidenciasHD.value[0].str_aux2;
                    UpdInc.area1 = area;
                    UpdInc.IdTipo = sqlcnd_IncidenciasHD.value[0].IdTipo;
                    UpdInc.Imagen2 = Variables.g_test;
                    // The update timestamp is the device's local time at the moment of saving, not
                    // the time stored on the server.
                    UpdInc.Fecha = System.DateTime.Now;
                    UpdInc.Token = sqlcnd_IncidenciasHD.value[0].Token;
                    UpdInc.tipoperso = sqlcnd_IncidenciasHD.value[0].tipoperso;

                }

                // This closes the loading indicator opened before the lookup, so it is hidden
                // before the create or update branch opens its own.
                UserDialogs.Instance.HideHud();
            }
            //inicio pro get en ambos casos
            var clienteOdata = new HttpClient();

            clienteOdata.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The Host header is set explicitly to the host of theUri. For a new record that is
            // the IPApi host.
            clienteOdata.DefaultRequestHeaders.Host = theUri.Host;

            // Create path. It fills Inc for the server and cnd_IncidenciasHDdb for the local row
            // from the same values.
            if (Variables.r_esNuevo)
            {
                cnd_IncidenciasHDdb = new Cnd_IncidenciasHD();
                cnd_IncidenciasHDcrud = new Cnd_IncidenciasHDDB();

                //Validaciones
                Inc.IdCondo = Variables.g_condo;
                // IdCont is filled from g_tipouser. The lookups and key calculations below use
                // g_idcont instead.
                Inc.IdCont = Variables.g_tipouser;

                //Privacidad del mensaje de alcance
                if (Privacidad.SelectedIndex == -1)
                {
                    await DisplayAlert("Sistema", "Debe seleccionar el Alcance de Privacidad", "Aceptar"); return;
                }
                // Publico is column 0 of the Roles row chosen by g_indicePrivacidad.
                Inc.Publico = Variables.Roles[Variables.g_indicePrivacidad, 0];

                //Calcula la clave
                EscalarHD escalar = cnd_IncidenciasHDcrud.GetMax_IncidenciasHDxUsuario(0, Variables.g_idcont, Variables.g_condo).FirstOrDefault();
                // The new IdIncidencia is one more than the highest local id for this user and
                // condo. When there is no local row it falls back to the first Temporal row's
                // Ingreso. For example, Ingreso 57 gives IdIncidencia 58.
                if (escalar == null)
                {
                    TemporalCRUD Temporalcrud = new TemporalCRUD();
                    var sqlalm_temporal = Temporalcrud.Get_TemporalDT();
                    Inc.IdIncidencia = sqlalm_temporal.ElementAt(0).Ingreso + 1;
                }
                else
                {
                    Inc.IdIncidencia = escalar.IdIncidencia + 1;
                }
                // A newly created incident always gets IdIncidenciaidCont 1.
                Inc.IdIncidenciaidCont = 1;
                Inc.IdTipo = Variables.r_idTipo;
                Inc.Descrip_Tipo = Variables.r_Descrip_Tipo;
                // The chosen subtype is copied into r_idSubTipo. The Estado switch and the
                // notification rules below read it from there.
                Variables.r_idSubTipo = Variables.g_idsubtipo;
                Inc.IdSubTipo = Variables.r_idSubTipo;
                Inc.Descrip_SubTipo = Variables.r_Descrip_SubTipo;

                //La solicitud - Centinela
                if (Variables.g_tipoTrx < 900)
                {
                    Inc.Titulo = txtDescripcion.Text;
                    Inc.str_aux1 = txtDescripcion.Text.Trim();
                    Inc.str_aux2 = "";
                    Inc.str_aux3 = "";
                    Inc.str_aux4 = "";
                    Inc.str_aux5 = "";
                }
                else
                {
                    Inc.Titulo = titulo.Text;

                    //Dato de contacto para la incidencia especial
                    Inc.str_aux1 = txtDescripcion.Text.Trim();
                    Inc.str_aux2 = Variables.g_alm_registro + "-" + Variables.g_nombre;
                }
                Inc.Fecha = System.DateTime.Now;
                Inc.area2 = "";
                Inc.area3 = "";
                // Estado and area1 depend on g_tipoPerso. Types 1, 2 and 4 always get Estado 0;
                // type 1 gets area1 "999", and types 2 and 4 get the page's area. Types 3, 5, 6
                // and 7 get Estado 1 only for certain subtypes: 3 for 50, 5 for 10 or 40, 6 for 20
                // or 50, and 7 for 30; otherwise Estado is 0. For example, type 6 with subtype 20
                // gives Estado 1, and with subtype 10 gives Estado 0. Any other type clears the
                // areas and gets Estado 1.
                switch (Variables.g_tipoPerso)
                {
                    case 1:
                        Inc.Estado = 0;
                        Inc.area1 = Convert.ToString(999);
                        break;
                    case 2:
                        Inc.Estado = 0;
                        Inc.area1 = area;
                        break;
                    case 4:
                        Inc.Estado = 0;
                        Inc.area1 = area;
                        break;
                    case 3:
                        Inc.area1 = area;
                        if (Variables.r_idSubTipo == 50)
                        {
                            Inc.Estado = 1;
                        }
                        else
                        {
                            Inc.Estado = 0;
                            Inc.area1 = area;
                        }
                        break;
                    case 6:
                        Inc.area1 = area;
                        if ((Variables.r_idSubTipo == 20) || (Variables.r_idSubTipo == 50))
                        {
                            Inc.Estado = 1;
                        }
                        else
                        {
                            Inc.Estado = 0;
                            Inc.area1 = area;
                        }
                        break;
                    case 5:
                        Inc.area1 = area;
                        if (Variables.r_idSubTipo == 10 || Variables.r_idSubTipo == 40)
                        {
                            Inc.Estado = 1;
                        }
                        else
                        {
                            Inc.Estado = 0;
                            Inc.area1 = area;
                        }
                        break;
                    case 7:
                        Inc.area1 = area;
                        if (Variables.r_idSubTipo == 30)
                        {
                            Inc.Estado = 1;
                        }
                        else
                        {
                            Inc.Estado = 0;
                            Inc.area1 = area;
                            Inc.area2 = "";
                            Inc.area3 = "";
                        }
                        break;
                    default:
                        Inc.area1 = "";
                        Inc.area2 = "";
                        Inc.area3 = "";
                        Inc.Estado = 1;
                        break;
                }
                Inc.tipoperso = Variables.g_tipoPerso;
                Inc.Imagen1 = Variables.r_imagen1;
                Inc.Imagen2 = Variables.g_test;
                Inc.Imagen3 = Variables.g_test2;
                Inc.Imagen4 = Variables.g_test3;
                Inc.Imagen5 = Variables.g_test4;
                Inc.Imagen6 = Variables.g_test5;
                // Date.Value is read here, so the date picker must hold a date. A null Date throws
                // before anything is sent.
                Inc.FechaFin = dtFinalizacion.Date.Value;
                // The payload carries Token "UP". The local row starts as "STAND" and is switched
                // to "UP" only after a successful POST, so the local token shows whether the
                // server accepted the record.
                Inc.Token = "UP";
                Inc.int_aux1 = Variables.g_torre;
                Inc.int_aux2 = 0;
                Inc.int_aux3 = 0;
                Inc.int_aux4 = 0;
                Inc.int_aux5 = 0;

                // The Random instance is passed to GenerateCoupon, which produces the 15-length
                // str_aux5 value.
                Random random = new Random();


                //Se le asigna una clave inexistente porque en el Post no se utiliza esta variable
                Inc.str_aux5 = GenerateCoupon(15, random);
                //Se pone el clave mas 1 en el Get y posteriormente como Post

                escalar = cnd_IncidenciasHDcrud.GetCantidadFilas(Variables.g_condo).FirstOrDefault();
                // The local key is one more than the cndClave returned by GetCantidadFilas for
                // this condo, or 1 when nothing is returned. For example, 41 gives 42.
                if (escalar == null)
                {
                    cnd_IncidenciasHDdb.cndClave = 1;
                }
                else
                {
                    cnd_IncidenciasHDdb.cndClave = escalar.cndClave + 1;
                }

                cnd_IncidenciasHDdb.IdCondo = Inc.IdCondo;
                cnd_IncidenciasHDdb.IdCont = Inc.IdCont;
                cnd_IncidenciasHDdb.IdIncidencia = Inc.IdIncidencia;
                cnd_IncidenciasHDdb.IdIncidenciaIdCont = Inc.IdIncidenciaidCont;
                cnd_IncidenciasHDdb.IdTipo = Inc.IdTipo;
                cnd_IncidenciasHDdb.Descrip_Tipo = Inc.Descrip_Tipo;
                cnd_IncidenciasHDdb.IdSubTipo = Inc.IdSubTipo;
                cnd_IncidenciasHDdb.Descrip_SubTipo = Inc.Descrip_SubTipo;
                cnd_IncidenciasHDdb.Titulo = Inc.Titulo;
                cnd_IncidenciasHDdb.Estado = Inc.Estado;
                // Dates are stored locally as strings in the form "yyyy-MM-dd HH:mm:ss", such as
                // "2000-01-31 14:05:09". Imagen1 is left blank in the local row, although Inc
                // sends r_imagen1.
                cnd_IncidenciasHDdb.Fecha = Inc.Fecha.ToString("yyyy-MM-dd HH:mm:ss");
                cnd_IncidenciasHDdb.Imagen1 = "";
                cnd_IncidenciasHDdb.Imagen2 = Variables.g_test;
                cnd_IncidenciasHDdb.Imagen3 = Variables.g_test2;
                cnd_IncidenciasHDdb.Imagen4 = Variables.g_test3;
                cnd_IncidenciasHDdb.Imagen5 = Variables.g_test4;
                cnd_IncidenciasHDdb.Imagen6 = Variables.g_test5;
                cnd_IncidenciasHDdb.Token = "STAND";
                cnd_IncidenciasHDdb.FechaFin = Inc.FechaFin.ToString("yyyy-MM-dd HH:mm:ss"); ;
                cnd_IncidenciasHDdb.Publico = Inc.Publico;
                cnd_IncidenciasHDdb.int_aux1 = Variables.g_torre;
                cnd_IncidenciasHDdb.str_aux1 = Inc.str_aux1;
                cnd_IncidenciasHDdb.str_aux2 = Inc.str_aux2;
                cnd_IncidenciasHDdb.str_aux5 = Inc.str_aux5;
                cnd_IncidenciasHDdb.area1 = Inc.area1;
                cnd_IncidenciasHDdb.tipoperso = Inc.tipoperso;
                //Convierte dato local en formato Json

                System.Runtime.Serialization.Json.DataContractJsonSerializer Js = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(Datum1));
                // The serializer writes Inc to the memory stream. Position must be reset to 0
                // before reading, or ReadToEnd would start at the end and return an empty string.
                MemoryStream Msp = new MemoryStream();
                Js.WriteObject(Msp, Inc);
                Msp.Position = 0;
                StreamReader Sr = new StreamReader(Msp);
                var Js1 = Sr.ReadToEnd();
                System.Net.Http.StringContent httpContentp = new System.Net.Http.StringContent(Js1,
                System.Text.Encoding.UTF8, "application/json");
                // Connectivity is checked again before sending. If internetActive returns false,
                // the row is kept only on the device with Token "STAND".
                if (new Tareas().internetActive())
                {
                    UserDialogs.Instance.Loading("Actualizando... ");
                    try
                    {
                        // This test reads r_esNuevo once more. Here it selects the POST with a
                        // 15-second timeout.
                        if (Variables.r_esNuevo)          //Inserta nueva incidencia
                        {
                            // The POST gives up after 15 seconds. A timeout leads to the
                            // connectivity message. Other exceptions fall into the outer catch,
                            // which shows the error and re-enables Grabar.
                            clienteOdata.Timeout = new TimeSpan(TimeSpan.TicksPerSecond * 15);
                            int nogrModOperaciones = 0;
                            try
                            {
                                HttpResponseMessage response = await clienteOdata.PostAsync(theUri, httpContentp);
                                if (response.IsSuccessStatusCode)
                                {
                                    // The new server id is the text that follows
                                    // "Cnd_IncidenciasHD" plus one separator character in the
                                    // Location header. For example, ".../Cnd_IncidenciasHD/123"
                                    // yields 123. A non-numeric remainder makes Convert.ToInt32
                                    // throw, and the outer catch handles it.
                                    var s = response.Headers.Location.ToString();
                                    var patr = "Cnd_IncidenciasHD";
                                    var index = s.IndexOf(patr);
                                    var cad = s.Substring(index + patr.Length + 1);
                                    int impId = Convert.ToInt32(cad);
                                    cnd_IncidenciasHDdb.Token = "UP";
                                    // The local row is added only after the server accepted the
                                    // POST, and it is saved with Token "UP".
                                    cnd_IncidenciasHDcrud.AddCnd_IncidenciasHD(cnd_IncidenciasHDdb);

                                    //Se verifica es un centinela de la Carreras para mensajes individuales
                                    if (Variables.g_tipoPerso == 1 || Variables.g_tipoPerso == 2)
                                    {
                                        if (Variables.r_idTipo == 903)
                                        {
                                            if (Variables.r_idSubTipo == 10 || Variables.r_idSubTipo == 40)
                                            {
                                                if (cnd_IncidenciasHDdb.Estado == 0)
                                                {
                                                    OneSignalPush("Universidad", Variables.Universidad, cnd_IncidenciasHDdb.IdTipo, cnd_IncidenciasHDdb.str_aux4,
                                                    cnd_IncidenciasHDdb.Descrip_Tipo, cnd_IncidenciasHDdb.Titulo,
                                                    cnd_IncidenciasHDdb.IdCont, cnd_IncidenciasHDdb.str_aux2,
                                                    cnd_IncidenciasHDdb.IdIncidencia, cnd_IncidenciasHDdb.IdIncidenciaIdCont,
                                                    impId, cnd_IncidenciasHDdb.str_aux1, "Postgrado");
                                                    OneSignalPushFirebase("Universidad", Variables.Universidad, cnd_IncidenciasHDdb.IdTipo, cnd_IncidenciasHDdb.str_aux4,
                                                    cnd_IncidenciasHDdb.Descrip_Tipo, cnd_IncidenciasHDdb.Titulo,
                                                    cnd_IncidenciasHDdb.IdCont, cnd_IncidenciasHDdb.str_aux2,
                                                    cnd_IncidenciasHDdb.IdIncidencia, cnd_IncidenciasHDdb.IdIncidenciaIdCont,
                                                    impId, cnd_IncidenciasHDdb.str_aux1, "Postgrado");
                                                }
                                            }
                                        }
                                        if (Variables.r_idTipo == 903 && Variables.r_idSubTipo == 20 && cnd_IncidenciasHDdb.Estado == 0)
                                            OneSignalPush("Universidad, Tipo", cnd_IncidenciasHDdb.IdCondo, cnd_IncidenciasHDdb.IdTipo, cnd_IncidenciasHDdb.str_aux4,
                                            cnd_IncidenciasHDdb.Descrip_Tipo, cnd_IncidenciasHDdb.Titulo,
                                            cnd_IncidenciasHDdb.IdCont, cnd_IncidenciasHDdb.str_aux2,
                                            cnd_IncidenciasHDdb.IdIncidencia, cnd_IncidenciasHDdb.IdIncidenciaIdCont,
                                            impId, cnd_IncidenciasHDdb.str_aux1, "Postgrado");

                                        if (Variables.r_idTipo == 903 && Variables.r_idSubTipo == 30 && cnd_IncidenciasHDdb.Estado == 0)
                                            OneSignalPush("Universidad, Tipo", cnd_IncidenciasHDdb.IdCondo, cnd_IncidenciasHDdb.IdTipo, cnd_IncidenciasHDdb.str_aux4,
                                        cnd_IncidenciasHDdb.Descrip_Tipo, cnd_IncidenciasHDdb.Titulo,
                                        cnd_IncidenciasHDdb.IdCont, cnd_IncidenciasHDdb.str_aux2,
                                        cnd_IncidenciasHDdb.IdIncidencia, cnd_IncidenciasHDdb.IdIncidenciaIdCont,
                                        impId, cnd_IncidenciasHDdb.str_aux1, "Postgrado");
                                    }
                                    // For g_tipoPerso 5, 6, 7, 8 or 9, a notification is sent only
                                    // when Estado is 1. It passes Descrip_SubTipo where the other
                                    // calls pass Descrip_Tipo. For example, type 5 with subtype 10
                                    // gets Estado 1 from the switch and reaches this call.
                                    if (Variables.g_tipoPerso == 8 || Variables.g_tipoPerso == 5 || Variables.g_tipoPerso == 6 || Variables.g_tipoPerso == 7 || Variables.g_tipoPerso == 9)
                                    {
                                        if (cnd_IncidenciasHDdb.Estado == 1)
                                            OneSignalPush("Universidad", cnd_IncidenciasHDdb.IdCondo, cnd_IncidenciasHDdb.IdTipo, cnd_IncidenciasHDdb.str_aux4,
                                            cnd_IncidenciasHDdb.Descrip_SubTipo, cnd_IncidenciasHDdb.Titulo,
                                            cnd_IncidenciasHDdb.IdCont, cnd_IncidenciasHDdb.str_aux2,
                                            cnd_IncidenciasHDdb.IdIncidencia, cnd_IncidenciasHDdb.IdIncidenciaIdCont,
                                            impId, cnd_IncidenciasHDdb.str_aux1, "Postgrado");
                                    }

                                    await DisplayAlert("Sistema", Variables.r_Descrip_Tipo + " registrado(a)", "Ok");

                                    // The shared image globals are cleared before the page is
                                    // popped. The end of the method clears them once more after
                                    // control returns.
                                    Variables.g_test = null;
                                    Variables.g_test2 = null;
                                    Variables.g_test3 = null;
                                    Variables.g_test4 = null;
                                    Variables.g_test5 = null;
                                    Variables.g_test6 = null;
                                    await Navigation.PopAsync();
                                }
                                else
                                {
                                    if (response.StatusCode == HttpStatusCode.InternalServerError)
                                    {
                                        var val = await response.Content.ReadAsStringAsync();
                                    }
                                    // Any non-success status is shown as no Internet service.
                                    // Choosing Aceptar closes the form. Cancelar re-enables
                                    // Grabar so the user can retry.
                                    var action = await this.DisplayAlert("Sin servicio de Internet",
                                        "Desea abandonar el mensaje?", "Aceptar", "Cancelar");
                                    if (action == true)
                                    {
                                        await Navigation.PopAsync();
                                    }
                                    else
                                    {
                                        Grabar.IsEnabled = true;
                                    }
                                }
                            }
                            catch (Exception e) when (e is TimeoutException || e is TaskCanceledException) { nogrModOperaciones = 1; }
                            // A timeout or cancellation of the POST sets the flag. The user then
                            // sees the connectivity message and the page is popped without any
                            // local row being stored.
                            if (nogrModOperaciones == 1)
                            {
                                await DisplayAlert("Error de Conectividad", "Internet no disponible. Intente más adelante", "Ok");
                                await Navigation.PopAsync();
                            }
                        }
                        else  //Hace la actualización de la incidencia
                        {
                            // This path builds the PUT URI from LaClave; for example, LaClave 42
                            // gives IPApi + "Cnd_IncidenciasHD/42". It blocks on Result until the
                            // PUT completes.
                            theUri = new Uri(Variables.IPApi + "Cnd_IncidenciasHD/" + LaClave.ToString());
                            HttpResponseMessage httpResponsePutAsync = clienteOdata.PutAsync(theUri, httpContentp).Result;
                            if (httpResponsePutAsync.IsSuccessStatusCode)
                            {
                                await DisplayAlert("Sistema", "Actualización registrada", "Ok");

                                Variables.g_test = null;
                                Variables.g_test2 = null;
                                Variables.g_test3 = null;
                                Variables.g_test4 = null;
                                Variables.g_test5 = null;
                                Variables.g_test6 = null;
                                // After an update, type 1 notifies "Universidad" for Estado 1 and
                                // "Universidad, Agenda" for Estado 2 or 3. When str_aux1 is not
                                // blank, it is passed in place of Descrip_Tipo.
                                if (Variables.g_tipoPerso == 1)
                                {
                                    if (cnd_IncidenciasHDdb.Estado == 1)
                                    {
                                        if (cnd_IncidenciasHDdb.str_aux1.Trim() == "")
                                            OneSignalPush("Universidad", cnd_IncidenciasHDdb.IdCondo,
                                                cnd_IncidenciasHDdb.IdTipo, cnd_IncidenciasHDdb.str_aux4,
                                                cnd_IncidenciasHDdb.Descrip_Tipo, cnd_IncidenciasHDdb.Titulo,
                                                cnd_IncidenciasHDdb.IdCont, cnd_IncidenciasHDdb.str_aux2,
                                                cnd_IncidenciasHDdb.IdIncidencia, cnd_IncidenciasHDdb.IdIncidenciaIdCont,
                                                cnd_IncidenciasHDdb.cndClave, cnd_IncidenciasHDdb.str_aux1, "Postgrado");
                                        else
                                            OneSignalPush("Universidad", cnd_IncidenciasHDdb.IdCondo,
                                            cnd_IncidenciasHDdb.IdTipo, cnd_IncidenciasHDdb.str_aux4,
                                            cnd_IncidenciasHDdb.str_aux1, cnd_IncidenciasHDdb.Titulo,
                                            cnd_IncidenciasHDdb.IdCont, cnd_IncidenciasHDdb.str_aux2,
                                            cnd_IncidenciasHDdb.IdIncidencia, cnd_IncidenciasHDdb.IdIncidenciaIdCont,
                                            cnd_IncidenciasHDdb.cndClave, cnd_IncidenciasHDdb.str_aux1, "Postgrado");
                                    }

                                    if (cnd_IncidenciasHDdb.Estado == 2 || cnd_IncidenciasHDdb.Estado == 3)
                                    {

                                        if (cnd_IncidenciasHDdb.str_aux1.Trim() == "")
                                            OneSignalPush("Universidad, Agenda", cnd_IncidenciasHDdb.IdCondo,
                                                cnd_IncidenciasHDdb.IdTipo, cnd_IncidenciasHDdb.str_aux4,
                                                cnd_IncidenciasHDdb.Descrip_Tipo, cnd_IncidenciasHDdb.Titulo,
                                                cnd_IncidenciasHDdb.IdCont, cnd_IncidenciasHDdb.str_aux2,
                                                cnd_IncidenciasHDdb.IdIncidencia, cnd_IncidenciasHDdb.IdIncidenciaIdCont,
                                                cnd_IncidenciasHDdb.cndClave, cnd_IncidenciasHDdb.str_aux1, "Postgrado");
                                        else
                                            OneSignalPush("Universidad, Agenda", cnd_IncidenciasHDdb.IdCondo,
                                            cnd_IncidenciasHDdb.IdTipo, cnd_IncidenciasHDdb.str_aux4,
                                            cnd_IncidenciasHDdb.str_aux1, cnd_IncidenciasHDdb.Titulo,
                                            cnd_IncidenciasHDdb.IdCont, cnd_IncidenciasHDdb.str_aux2,
                                            cnd_IncidenciasHDdb.IdIncidencia, cnd_IncidenciasHDdb.IdIncidenciaIdCont,
                                            cnd_IncidenciasHDdb.cndClave, cnd_IncidenciasHDdb.str_aux1, "Postgrado");
                                    }

                                }
                                // Type 2 notifies "Universidad, Agenda" for type 903, subtype 20
                                // and Estado 1. Separately, any Estado 1 notifies the full list of
                                // targets, using the same str_aux1 substitution.
                                if (Variables.g_tipoPerso == 2)
                                {
                                    if (cnd_IncidenciasHDdb.IdTipo == 903 && cnd_IncidenciasHDdb.IdSubTipo == 20 && cnd_IncidenciasHDdb.Estado == 1)
                                        OneSignalPush("Universidad, Agenda", cnd_IncidenciasHDdb.IdCondo,
                                            cnd_IncidenciasHDdb.IdTipo, cnd_IncidenciasHDdb.str_aux4,
                                            cnd_IncidenciasHDdb.Descrip_Tipo, cnd_IncidenciasHDdb.Titulo,
                                            cnd_IncidenciasHDdb.IdCont, cnd_IncidenciasHDdb.str_aux2,
                                            cnd_IncidenciasHDdb.IdIncidencia, cnd_IncidenciasHDdb.IdIncidenciaIdCont,
                                            cnd_IncidenciasHDdb.cndClave, cnd_IncidenciasHDdb.str_aux1, "Postgrado");
                                    if (cnd_IncidenciasHDdb.Estado == 1)
                                        if (cnd_IncidenciasHDdb.str_aux1.Trim() == "")
                                            OneSignalPush("Universidad, Carrera1, Carrera2, Carrera3, Carrera4",
                                                cnd_IncidenciasHDdb.IdCondo, cnd_IncidenciasHDdb.IdTipo,
                                                cnd_IncidenciasHDdb.str_aux4, cnd_IncidenciasHDdb.Descrip_Tipo, cnd_IncidenciasHDdb.Titulo,
                                                cnd_IncidenciasHDdb.IdCont, cnd_IncidenciasHDdb.str_aux2,
                                                cnd_IncidenciasHDdb.IdIncidencia, cnd_IncidenciasHDdb.IdIncidenciaIdCont,
                                                cnd_IncidenciasHDdb.cndClave, cnd_IncidenciasHDdb.str_aux1, "Postgrado");
                                        else
                                            OneSignalPush("Universidad, Carrera1, Carrera2, Carrera3, Carrera4",
                                               cnd_IncidenciasHDdb.IdCondo, cnd_IncidenciasHDdb.IdTipo,
                                               cnd_IncidenciasHDdb.str_aux4, cnd_IncidenciasHDdb.str_aux1, cnd_IncidenciasHDdb.Titulo,
                                               cnd_IncidenciasHDdb.IdCont, cnd_IncidenciasHDdb.str_aux2,
                                               cnd_IncidenciasHDdb.IdIncidencia, cnd_IncidenciasHDdb.IdIncidenciaIdCont,
                                               cnd_IncidenciasHDdb.cndClave, cnd_IncidenciasHDdb.str_aux1, "Postgrado");

                                }
                            }
                            else
                            {
                                // A failed PUT only shows its status and reason. The page is
                                // popped in either case.
                                await DisplayAlert("Sistema", httpResponsePutAsync.StatusCode.ToString() + " – Reason: " +
                                httpResponsePutAsync.ReasonPhrase, "Ok");
                            }
                            await Navigation.PopAsync();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception not handled above hides the indicator, shows its message
                        // and re-enables Grabar. The other inputs stay disabled and no local row
                        // is written.
                        var mm = ex.Message;
                        UserDialogs.Instance.HideHud();
                        await DisplayAlert("Sistema", mm, "Ok");
                        Grabar.IsEnabled = true;
                        return;
                    }
                    // The loading indicator is hidden here after a successful POST or PUT, after a
                    // refused status, or after the timeout flag was handled.
                    UserDialogs.Instance.HideHud();
                    //Fin POST
                }
                else  //No hay internet
                {
                    // With no connectivity the new record is stored only locally, marked "STAND",
                    // and the page closes.
                    cnd_IncidenciasHDdb.Token = "STAND";
                    cnd_IncidenciasHDcrud.AddCnd_IncidenciasHD(cnd_IncidenciasHDdb);
                    await DisplayAlert("Error de Conectividad", "Los datos se registraron en el móvil y seran enviados " +
                        "al restablecerse la conexion a Internet", "Ok");
                    await Navigation.PopAsync();
                }
            }
            else
            {
                // Update path. Cabeza, the page's local copy of the record, takes the edited
                // values. FechaFin uses ?. here, so a missing date stores null locally, while
                // UpdInc below reads Date.Value.
                Cabeza.Titulo = titulo.Text;
                Cabeza.Fecha = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.sss");
                Cabeza.FechaFin = dtFinalizacion.Date?.ToString("yyyy-MM-dd HH:mm:ss.sss");
                Cabeza.Publico = Variables.g_publico;
                Cabeza.Imagen1 = Variables.r_imagen1;
                Cabeza.Imagen2 = Variables.g_test;
                Cabeza.Imagen3 = Variables.g_test2;
                Cabeza.Imagen4 = Variables.g_test3;
                Cabeza.Imagen5 = Variables.g_test4;
                Cabeza.Imagen6 = Variables.g_test5;
                Cabeza.str_aux1 = txtDescripcion.Text.Trim(); // descripcion de la incidencia
                Cabeza.str_aux4 = txtRespuesta.Text.Trim();
                // This uses the same index-to-Estado mapping as the lookup. With no selection,
                // Cabeza keeps its previous Estado, and that value is copied into UpdInc.
                switch (Estados.SelectedIndex)
                {
                    case 0:
                        Cabeza.Estado = 1;
                        break;
                    case 1:
                        Cabeza.Estado = 2;
                        break;
                    case 2:
                        Cabeza.Estado = 3;
                        break;
                }

                // Fields not taken from the form are copied from value[0] of sqlcnd_IncidenciasHD.
                // That value is the row loaded by the lookup above, or the page's earlier value
                // when the lookup did not run.
                UpdInc.Titulo = titulo.Text;
                UpdInc.Fecha = System.DateTime.Now;
                UpdInc.FechaFin = dtFinalizacion.Date.Value;
                UpdInc.Publico = Variables.g_publico;
                UpdInc.Estado = Cabeza.Estado;
                UpdInc.Imagen1 = Variables.r_imagen1;
                UpdInc.Imagen2 = Variables.g_test;
                UpdInc.Imagen3 = Variables.g_test2;
                UpdInc.Imagen4 = Variables.g_test3;
                UpdInc.Imagen5 = Variables.g_test4;
                UpdInc.Imagen6 = Variables.g_test5;
                UpdInc.str_aux1 = txtDescripcion.Text.Trim();
                UpdInc.str_aux2 = sqlcnd_IncidenciasHD.value[0].str_aux2;
                UpdInc.str_aux4 = txtRespuesta.Text.Trim();
                UpdInc.str_aux5 = sqlcnd_IncidenciasHD.value[0].str_aux5;

                UpdInc.area1 = sqlcnd_IncidenciasHD.value[0].area1; ;
                UpdInc.tipoperso = sqlcnd_IncidenciasHD.value[0].tipoperso;

                //Convierte dato local en formato Json


                System.Runtime.Serialization.Json.DataContractJsonSerializer Js1 = new
                    System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(UpdDatum));
                // UpdInc is serialized the same way as Inc, including the rewind to Position 0
                // before the stream is read.
                MemoryStream Msp1 = new MemoryStream();
                Js1.WriteObject(Msp1, UpdInc);
                Msp1.Position = 0;
                StreamReader Sr1 = new StreamReader(Msp1);
                var jsA = Sr1.ReadToEnd();
                System.Net.Http.StringContent httpContentp1 = new System.Net.Http.StringContent(jsA,
                System.Text.Encoding.UTF8, "application/json");


                // The online attempt runs when internetActive returns true or when LaClave is 0.
                // Otherwise the local row is marked "STAND" and the page stays open.
                if (new Tareas().internetActive() || LaClave == 0)
                {//Intenta actualizar la incidencia en línea
                    UserDialogs.Instance.Loading("Actualizando..");

                    if (!Variables.r_esNuevo)
                    {
                        // The PUT targets the record by LaClave; for example, LaClave 42 gives
                        // IPApi + "Cnd_IncidenciasHD/42".
                        theUri = new Uri(Variables.IPApi + "Cnd_IncidenciasHD/" + LaClave.ToString());
                        try
                        {
                            // The PUT is awaited. Without a timeout set,
                            // a hang lasts as long as HttpClient's default limit.
                            HttpResponseMessage httpResponsePutAsync = await clienteOdata.PutAsync(theUri, httpContentp1);
                            // On success the local row is updated with its current Token, and the
                            // method returns early, skipping the image cleanup at the end. On a
                            // refused status the local row is saved as "STAND" and the page is
                            // popped without a message.
                            if (httpResponsePutAsync.IsSuccessStatusCode) //transmisión correcta
                            {
                                cnd_IncidenciasHDcrud.UpdCnd_IncidenciasHD(Cabeza);
                                UserDialogs.Instance.HideHud();
                                await DisplayAlert("Sistema", "Actualización registrada", "Ok");
                                await Navigation.PopAsync();
                                UserDialogs.Instance.HideHud();
                                return;
                            }
                            else
                            {
                                var ppp110 = httpResponsePutAsync.Content.ToString();
                                var ppp111 = httpResponsePutAsync.RequestMessage.ToString();
                                var ppp112 = httpResponsePutAsync.Content.ToString();
                                Cabeza.Token = "STAND";
                                cnd_IncidenciasHDcrud.UpdCnd_IncidenciasHD(Cabeza);
                                await Navigation.PopAsync(); //incidencias principal
                            }
                        }
                        catch (Exception e) when (e is TimeoutException || e is TaskCanceledException || e is HttpRequestException)
                        {
                            //Internet por suministrador no disponible
                            await DisplayAlert("Error de Conectividad", "Internet no disponible. Intente más adelante", "Ok");
                            // Timeouts, cancellations and HTTP request failures show the
                            // connectivity message and close the page. The local row is not
                            // updated on this path.
                            await Navigation.PopAsync();
                        }
                    }
                    // This hides the indicator for every path that did not return early, including
                    // the refused-status and connectivity-error paths.
                    UserDialogs.Instance.HideHud();
                    //Fin POST
                }
                else // No hay internet
                {
                    // When the online attempt is skipped, only the local row changes, marked
                    // "STAND". The page is not popped, so the form stays on screen.
                    Cabeza.Token = "STAND";
                    cnd_IncidenciasHDcrud.UpdCnd_IncidenciasHD(Cabeza);
                    // Error de conectividad
                    await DisplayAlert("Error de Conectividad", "Los datos se registraron en el móvil y seran enviados " +
                        "al restablecerse la conexion a Internet", "Ok");
                }
            }
            // Clears the shared image globals after every path that reaches the end of the method
            // without returning. That includes a created record and an update that was refused or
            // sent offline.
            Variables.g_test = null;
            Variables.g_test2 = null;
            Variables.g_test3 = null;
            Variables.g_test4 = null;
            Variables.g_test5 = null;
            Variables.g_test6 = null;
        }
    }
}
