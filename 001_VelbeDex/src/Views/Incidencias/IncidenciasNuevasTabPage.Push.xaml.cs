/*
 * Sends push notifications for new incidents and runs the page's save, photo and layout handlers.
 * OneSignalPush escapes the free-text arguments with EscapeJsonText and then splices them into a
 * hand-built JSON body chosen by the tags string. OneSignalPushFirebase instead serializes a
 * Mensaje object with JsonConvert and posts it to a topic. MaxIncidencia queries the OData service
 * for the highest existing incident number and returns the next one. Galeria stores the picked
 * photo's bytes in the shared Variables.g_test and passes it to DisplayImageAsync for preview.
 */
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using Syncfusion.Maui.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Debug = System.Diagnostics.Debug; // Especifica el namespace para Debug


namespace VelbeDex.Views.Incidencias;

public partial class IncidenciasNuevasTabPage : ContentPage
{
    /// <summary>
    /// Posts a topic message and returns nothing, so callers cannot see the outcome. Only tags
    /// equal to "Universidad" or "Universidad, Agenda" fill the message, and both build the same
    /// payload. That payload is addressed to the topic named by Variables.g_condo, not by the
    /// condominio argument. The serialized body carries titulo as title, descrip as subtitle and
    /// str_aux1 as message.
    /// </summary>
    private static void OneSignalPushFirebase(string tags, int condominio, int tipo, string torre, string descrip, string titulo, int idcont, string str_aux2, int idincidencia, int idincidenciaidcont, int clave, string str_aux1, string uen = "Postgrado")
    {
        // Any tags value that matches neither case leaves this default Mensaje, which is still
        // serialized and posted.
        var objMessage = new Mensaje();

        // Cases match the whole string exactly, including the comma and space, so
        // "Universidad,Agenda" falls through to the default message.
        switch (tags)
        {

            case "Universidad":
                objMessage = new Mensaje
                {
                    to = "/topics/" + Variables.g_condo.ToString(),

                    data = new Data
                    {
                        title = titulo,
                        subtitle = descrip,
                        message = str_aux1
                    }

                };
                break;
            case "Universidad, Agenda":
                objMessage = new Mensaje
                {
                    to = "/topics/" + Variables.g_condo.ToString(),

                    data = new Data
                    {
                        title = titulo,
                        subtitle = descrip,
                        message = str_aux1
                    }

                };
                break;
        }
        // send to firebase
        var Request = (HttpWebRequest)WebRequest.Create(VelbeDex.Utiles.Variables.rutaServidor + "fcm/send");
        Request.ContentType = "application/json";
        Request.Method = "POST";

        Request.Headers.Add("authorization", "key=<FCM_SERVER_KEY>");

        // The body has to be fully written and the stream closed before GetResponse is called.
        // This write is outside the try, so a connection failure here propagates to the caller.
        using (var streamWriter = new StreamWriter(Request.GetRequestStream()))
        {
            // JsonConvert escapes quotes and control characters in the strings, so this path needs
            // no EscapeJsonText call.
            streamWriter.Write(JsonConvert.SerializeObject(objMessage));
            streamWriter.Flush();
            streamWriter.Close();
        }

        try
        {
            var httpResponse = (HttpWebResponse)Request.GetResponse();
            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                var result = streamReader.ReadToEnd();
                streamReader.Close();
            }
        }
        catch (Exception ex)
        {
            // A WebException for an HTTP error status carries the server's reply. Its body is read
            // here and the exception is not rethrown.
            if (ex is WebException && ((WebException)ex).Response != null)
            {
                using (var streamReader = new StreamReader(((WebException)ex).Response.GetResponseStream()))
                {
                    var result = streamReader.ReadToEnd();
                    streamReader.Close();
                }
            }

        }
    }
    /// <summary>
    /// Posts a notification request to rutaServidor + "api/v1/notifications" and writes the raw
    /// reply to the console. The tags string picks an application id and a tag-filter list. For
    /// example, tags "Condominio, Torre" with condominio 34 and torre "A" sends filters
    /// Condominio=34 AND Torre=A. tags must equal one of the case labels exactly, or no body is
    /// built.
    /// </summary>
    private static void OneSignalPush(string tags, int condominio, int tipo, string torre, string descrip, string titulo, int idcont, string str_aux2, int idincidencia, int idincidenciaidcont, int clave, string str_aux1, string uen = "Postgrado")
    {


        var request = WebRequest.Create(VelbeDex.Utiles.Variables.rutaServidor + "api/v1/notifications") as HttpWebRequest;

        // Keeps the connection open for reuse after this request completes.
        request.KeepAlive = true;
        request.Method = "POST";
        request.ContentType = "application/json; charset=utf-8";

        request.Headers.Add("authorization", "Basic <ONESIGNAL_REST_API_KEY>");
        // Stays null when tags matches no case. The write below then throws
        // NullReferenceException, which the WebException catch does not handle, so it reaches the
        // caller.
        byte[] sentData = null;

        // These four strings are concatenated inside JSON string literals, so each must be escaped
        // first. For example, a titulo of Dijo "hola" becomes Dijo \"hola\". Otherwise its quote
        // would end the literal early. The integer arguments are formatted by ToString and contain
        // only digits and a sign.
        str_aux1 = EscapeJsonText(str_aux1);
        titulo = EscapeJsonText(titulo);
        descrip = EscapeJsonText(descrip);
        torre = EscapeJsonText(torre);

        switch (tags)
        {
            // Three tag filters joined by AND, so only devices tagged with this Tipo, this Torre
            // and this Condominio match.
            case "Condominio, Tipo, Torre":
                sentData = Encoding.UTF8.GetBytes("{\"app_id\": \"<ONESIGNAL_APP_ID_CONDOMINIO>\"," +
                                                    "\"contents\": {\"en\": \"" + str_aux1 + "\"}," +
                                                    "\"subtitle\": {\"en\": \"" + titulo + "\"}," +
                                                    "\"data\": { \"Formulario\": \"Notificaciones\" , \"Clave\": \"" + clave.ToString() + "\"}," +
                                                    "\"filters\": [{\"field\": \"tag\", \"key\": \"Tipo\", \"relation\": \"=\", \"value\": \"" + tipo.ToString() + "\"}," +
                                                    "{\"operator\": \"AND\"}," +
                                                    "{\"field\": \"tag\", \"key\": \"Torre\", \"relation\": \"=\", \"value\": \"" + torre + "\"}," +
                                                    "{\"operator\": \"AND\"}," +
                                                    "{\"field\":\"tag\", \"key\": \"Condominio\", \"relation\": \"=\", \"value\": \"" + condominio.ToString() + "\"}]}");
                Console.WriteLine("IOS:" + str_aux1);
                break;
            case "Condominio, Torre":
                sentData = Encoding.UTF8.GetBytes("{\"app_id\": \"<ONESIGNAL_APP_ID_CONDOMINIO>\"," +
                                                "\"contents\": {\"en\": \"" + str_aux1 + "\"}," +
                                                "\"subtitle\": {\"en\": \"" + titulo + "\"}," +
                                                "\"data\": { \"Formulario\": \"Notificaciones\" , \"Clave\": \"" + clave.ToString() + "\"}," +
                                                "\"filters\": [{\"field\": \"tag\", \"key\": \"Condominio\", \"relation\": \"=\", \"value\": \"" + condominio.ToString() + "\"}," +
                                                "{\"operator\": \"AND\"}," +
                                                "{\"field\": \"tag\", \"key\": \"Torre\", \"relation\": \"=\", \"value\": \"" + torre + "\"}]}");
                Console.WriteLine("IOS:" + str_aux1);
                break;
            case "Condominio, Tipo":
                sentData = Encoding.UTF8.GetBytes("{\"app_id\": \"<ONESIGNAL_APP_ID_CONDOMINIO>\"," +
                                                "\"contents\": {\"en\": \"" + str_aux1 + "\"}," +
                                                "\"subtitle\": {\"en\": \"" + titulo + "\"}," +
                                                "\"data\": { \"Formulario\": \"Notificaciones\" , \"Clave\": \"" + clave.ToString() + "\"}," +
                                                "\"filters\": [{\"field\": \"tag\", \"key\": \"Condominio\", \"relation\": \"=\", \"value\": \"" + condominio.ToString() + "\"}," +
                                                "{\"operator\":\"AND\"}," +
                                                "{\"field\": \"tag\", \"key\": \"Tipo\", \"relation\": \"=\", \"value\": \"" + tipo.ToString() + "\"}]}");
                break;
            case "Condominio":
                sentData = Encoding.UTF8.GetBytes("{\"app_id\": \"<ONESIGNAL_APP_ID_CONDOMINIO>\"," +
                                                "\"contents\": {\"en\": \"" + str_aux1 + "\"}," +
                                                "\"subtitle\": {\"en\": \"" + titulo + "\"}," +
                                                "\"data\": { \"Formulario\": \"Notificaciones\" , \"Clave\": \"" + clave.ToString() + "\"}," +
                                                "\"filters\": [{\"field\": \"tag\", \"key\": \"Condominio\", \"relation\": \"=\", \"value\": \"" + condominio.ToString() + "\"}]}");
                Console.WriteLine("IOS:" + str_aux1);
                break;
            // The Agenda tag is compared with idcont and the Universidad tag with condominio,
            // under the Universidad application id.
            case "Universidad, Agenda":
                sentData = Encoding.UTF8.GetBytes("{\"app_id\": \"<ONESIGNAL_APP_ID_UNIVERSIDAD>\"," +
                                                "\"contents\": {\"en\": \"" + str_aux1 + "\"}," +
                                                "\"subtitle\": {\"en\": \"" + titulo + "\"}," +
                                                "\"data\": { \"Formulario\": \"Notificaciones\" , \"Clave\": \"" + clave.ToString() + "\"}," +
                                                "\"filters\": [{\"field\": \"tag\", \"key\": \"Agenda\", \"relation\": \"=\", \"value\": \"" + idcont.ToString() + "\"}," +
                                                "{\"operator\": \"AND\"}," +
                                                "{\"field\":\"tag\", \"key\": \"Universidad\", \"relation\": \"=\",\"value\": \"" + condominio.ToString() + "\"}]}");
                Console.WriteLine("IOS:" + str_aux1);
                break;
            // This case puts descrip in contents and str_aux1 in subtitle, while the other cases
            // use str_aux1 and titulo. titulo is not sent here.
            case "Universidad":
                sentData = Encoding.UTF8.GetBytes("{\"app_id\": \"<ONESIGNAL_APP_ID_UNIVERSIDAD>\"," +
                                                "\"contents\": {\"en\": \"" + descrip + "\"}," +
                                                "\"subtitle\": {\"en\": \"" + str_aux1 + "\"}," +
                                                "\"data\": { \"Formulario\": \"Notificaciones\" , \"Clave\": \"" + clave.ToString() + "\"}," +
                                                "\"filters\": [{\"field\": \"tag\", \"key\": \"Universidad\", \"relation\": \"=\", \"value\": \"" + condominio.ToString() + "\"}]}");
                Console.WriteLine("IOS:" + str_aux1);
                break;
            // Same filter shape as "Condominio, Tipo", but matched against the Universidad tag and
            // application id.
            case "Universidad, Tipo":
                sentData = Encoding.UTF8.GetBytes("{\"app_id\": \"<ONESIGNAL_APP_ID_UNIVERSIDAD>\"," +
                                                "\"contents\": {\"en\": \"" + str_aux1 + "\"}," +
                                                "\"subtitle\": {\"en\": \"" + titulo + "\"}," +
                                                "\"data\": { \"Formulario\": \"Notificaciones\" , \"Clave\": \"" + clave.ToString() + "\"}," +
                                                "\"filters\": [{\"field\": \"tag\", \"key\": \"Universidad\", \"relation\": \"=\", \"value\": \"" + condominio.ToString() + "\"}," +
                                                "{\"operator\": \"AND\"}," +
                                                "{\"field\":\"tag\", \"key\": \"Tipo\", \"relation\": \"=\", \"value\": \"" + tipo.ToString() + "\"}]}");
                break;
            case "Condominio, Agenda":
                sentData = Encoding.UTF8.GetBytes("{\"app_id\": \"<ONESIGNAL_APP_ID_CONDOMINIO>\"," +
                                                "\"contents\": {\"en\": \"" + str_aux1 + "\"}," +
                                                "\"subtitle\": {\"en\": \"" + titulo + "\"}," +
                                                "\"data\": { \"Formulario\": \"Notificaciones\" , \"Clave\": \"" + clave.ToString() + "\"}," +
                                                "\"filters\": [{\"field\": \"tag\", \"key\": \"Agenda\", \"relation\": \"=\", \"value\": \"" + idcont.ToString() + "\"}," +
                                                "{\"operator\": \"AND\"}," +
                                                "{\"field\":\"tag\", \"key\": \"Condominio\", \"relation\": \"=\",\"value\": \"" + condominio.ToString() + "\"}]}");
                Console.WriteLine("IOS:" + str_aux1);
                break;
            // Matches devices whose Tipo tag is either value, combined with the Condominio tag.
            // The tipo argument is ignored here.
            case "Condominio, Directorio":
                var str_dir_torre = "3";//3 es el numero del tipo Directorio Torre como lleva con cond entonces hay que poner 4 que es el del directorio cond
                var str_dir_cond = "4";

                sentData = Encoding.UTF8.GetBytes("{\"app_id\": \"<ONESIGNAL_APP_ID_CONDOMINIO>\"," +
                                                "\"contents\": {\"en\": \"" + str_aux1 + "\"}," +
                                                "\"subtitle\": {\"en\": \"" + titulo + "\"}," +
                                                "\"data\": { \"Formulario\": \"Notificaciones\" , \"Clave\": \"" + clave.ToString() + "\"}," +
                                                "\"filters\": [{\"field\": \"tag\", \"key\": \"Tipo\", \"relation\": \"=\", \"value\": \"" + str_dir_torre + "\"}," +
                                                "{\"operator\": \"OR\"}," +
                                                "{\"field\": \"tag\", \"key\": \"Tipo\", \"relation\": \"=\", \"value\": \"" + str_dir_cond + "\"}," +
                                                "{\"operator\": \"AND\"}," +
                                                "{\"field\":\"tag\", \"key\": \"Condominio\", \"relation\": \"=\", \"value\": \"" + condominio.ToString() + "\"}]}");
                Console.WriteLine("IOS:" + str_aux1);

                // Builds a lowercase two-digit hex string of the payload; for example, the opening
                // brace byte 0x7B appends "7b".
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < sentData.Length; i++)
                    sb.Append(sentData[i].ToString("x2"));

                break;
            // Access events put titulo in contents and str_aux1 in subtitle. They send "Accesos"
            // rather than "Notificaciones" as Formulario, so the receiving app can route the tap
            // differently.
            case "Condominio, Agenda, Accesos":
                var s_tipo_envio = str_aux1;

                sentData = Encoding.UTF8.GetBytes("{\"app_id\": \"<ONESIGNAL_APP_ID_CONDOMINIO>\"," +
                                                "\"contents\": {\"en\": \"" + titulo + "\"}," +
                                                "\"subtitle\": {\"en\": \"" + s_tipo_envio + "\"}," +
                                                "\"data\": { \"Formulario\": \"Accesos\" , \"Clave\": \"" + clave.ToString() + "\"}," +
                                                "\"filters\": [{\"field\": \"tag\", \"key\": \"Agenda\", \"relation\": \"=\", \"value\": \"" + idcont.ToString() + "\"}," +
                                                "{\"operator\": \"AND\"}," +
                                                "{\"field\":\"tag\", \"key\": \"Condominio\", \"relation\": \"=\",\"value\": \"" + condominio.ToString() + "\"}]}");
                Console.WriteLine("Ingreso/Salida:" + titulo + " " + s_tipo_envio);
                break;
        }

        // Left null when a WebException occurs, in which case the final WriteLine prints an empty
        // line.
        string responseContent = null;

        try
        {
            // The body is written before GetResponse because the request cannot be sent until its
            // content is complete.
            using (var writer = request.GetRequestStream())
            {
                writer.Write(sentData, 0, sentData.Length);
            }

            using (var response = request.GetResponse() as HttpWebResponse)
            {
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    responseContent = reader.ReadToEnd();
                }
            }
        }
        catch (WebException)
        {
        }

        Console.WriteLine(responseContent);
    }

    /// <summary>
    /// Escapes a value for use inside an existing JSON string literal. JsonConvert.ToString returns
    /// the value as a quoted JSON literal, and the first and last characters (the quotes) are then
    /// removed. For example, a"b becomes "a\"b" and then a\"b. A null value becomes the empty
    /// string. The quoted result is always at least two characters long, so the Substring call is
    /// valid.
    /// </summary>
    private static string EscapeJsonText(string value)
    {
        string quoted = JsonConvert.ToString(value ?? string.Empty);
        return quoted.Substring(1, quoted.Length - 2);
    }

    /// <summary>
    /// Returns the next incident number. When idCont is 0 it is the global highest idIncidencia
    /// plus one; otherwise it is the highest IdIncidenciaidCont within that contract plus one. For
    /// example, a last value of 41 gives 42, and no rows gives 1. Any failure is caught and leaves
    /// the initial 0: an error status, a network error, or a reply that does not deserialize. A
    /// return of 0 therefore means the lookup failed.
    /// </summary>
    public async System.Threading.Tasks.Task<int> MaxIncidencia(int idCont)
    {
        int Max_Incidencia = 0;
        using (var Subclient = new System.Net.Http.HttpClient())
        {
            string sUriOdata = Variables.IPOdata;//API
            Subclient.BaseAddress = new Uri(sUriOdata);

            Subclient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));


            string strFiltros = "";

            // Ordering descending with $top=1 makes the server return at most the single highest
            // row instead of the whole table.
            if (idCont == 0)
                strFiltros = "Cnd_IncidenciasHDOdata?$orderby=idIncidencia desc &$top=1 ";
            else
                strFiltros = "Cnd_IncidenciasHDOdata?$filter=idCont eq " + idCont.ToString() + " &$orderby=idIncidenciaIdCont desc &$top=1";

            try
            {
                HttpResponseMessage Res = await Subclient.GetAsync(strFiltros);
                if (Res.IsSuccessStatusCode)
                {
                    var response = await Res.Content.ReadAsStringAsync();

                    OData1 odata = JsonConvert.DeserializeObject<OData1>(response);

                    // With no rows this sets 1 and falls through to the final return rather than
                    // returning here.
                    if (odata.value.Count == 0)
                    {
                        Max_Incidencia = 1;
                    }
                    else
                    {
                        // Because of $top=1, Count - 1 is index 0, the only row returned.
                        if (idCont == 0)
                            Max_Incidencia = odata.value[odata.value.Count - 1].IdIncidencia + 1;
                        else
                            Max_Incidencia = odata.value[odata.value.Count - 1].IdIncidenciaidCont + 1;

                        return Max_Incidencia;
                    }
                }
                else
                {
                    // Every branch throws, and the catch below swallows the exception, so a
                    // non-success status ends with a return value of 0.
                    switch (Res.StatusCode.ToString())
                    {
                        case "400":
                            throw new System.Exception("Nome utente e pw non specificati");
                        case "401":
                            throw new System.Exception("Nome utente o pw errati");
                        default:
                            throw new System.Exception(Res.StatusCode.ToString());
                    }
                }

            }
            catch (System.Exception)
            {
            }
        }

        return Max_Incidencia;
    }
    /// <summary>
    /// Posts an incident with fixed values (idCondo 34, idIncidencia 10, idCont 3, IdTipo 555,
    /// Titulo "HTHT") to RestApi/api/Cnd_IncidenciasHD. It waits on .Result for both the post and
    /// the body read, and keeps the success flag in sts without acting on it.
    /// </summary>
    public async void IncidenciasNuevasGrabar_OnClicked1(object sender, EventArgs args)
    {

        int idCond = 34;
        int tipo = 555;

        string str_aux = btnTitulo.Text + "\\";


        string jSonStr1 = "{\"idCondo\":" + idCond.ToString() + "," +
                  "\"idIncidencia\":" + 10 + "," +
                  "\"idCont\":" + 3 + "," +
                  "\"IdTipo\":" + tipo.ToString() + "," +
                  "\"Titulo\":\"HTHT\"}";

        using (var clientx = new HttpClient())
        {
            var contentx = new StringContent(jSonStr1);
            contentx.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var responsex = clientx.PostAsync(VelbeDex.Utiles.Variables.rutaServidor + "RestApi/api/Cnd_IncidenciasHD", contentx).Result;
            var datax = responsex.Content.ReadAsStringAsync().Result;

            var sts = responsex.IsSuccessStatusCode;

        }
    }
    /// <summary>
    /// Mirrors the switch state in the label text, "Público (SI)" when on and "Público (NO)" when
    /// off.
    /// </summary>
    private void lblPublico_Toggled(object sender, ToggledEventArgs e)
    {
        if (e.Value)
            lblPublico.Text = "Público (SI)";
        else
            lblPublico.Text = "Público (NO)";

    }

    /// <summary>
    /// Copies the image source's stream into memory and returns the bytes. It waits synchronously
    /// on the stream task. It passes a default token, so the read cannot be cancelled.
    /// </summary>
    private byte[] GetImageBytes(StreamImageSource imagesource)
    {
        byte[] imgbytes;

        using (var ms = new MemoryStream())
        {
            imagesource.Stream(default(System.Threading.CancellationToken)).Result.CopyTo(ms);
            imgbytes = ms.ToArray();
        }
        return imgbytes;
    }

    private void Grabar_Clicked(object sender, EventArgs e)
    {

        // Disabled before the save starts, so a second tap cannot launch another save while this
        // one runs.
        Grabar.IsEnabled = false;
        IncidenciasNuevasGrabar_OnClicked(null, null);
    }

    private void BtnBack_Clicked(object sender, EventArgs e)
    {
        // Passes null sender and args, so the handler it calls cannot rely on either value.
        HandleClickEventCancelar(null, null);
    }

    private async void HandleClickEventCancelar(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Lets the user pick a photo, keeps its bytes and previews it. A cancelled picker returns
    /// null, and nothing changes. Errors are reported in an alert instead of escaping the method.
    /// </summary>
    async void Galeria()
    {
        try
        {
            var result = await MediaPicker.Default.PickPhotoAsync(new MediaPickerOptions
            {
                Title = "Seleccionar una foto"
            });

            if (result != null)
            {
                // Reads the whole file into the shared static Variables.g_test, replacing any
                // earlier selection.
                Variables.g_test = File.ReadAllBytes(result.FullPath);
                await DisplayImageAsync(result);
            }

        }
        catch (Exception ex)
        {
            await DisplayAlert("Error", $"Error al seleccionar la foto: {ex.Message}", "OK");
        }
    }


    /// <summary>
    /// Loads the preview from the file path when one is available. Otherwise it opens a read stream
    /// once, and the factory hands back that same stream instance.
    /// </summary>
    async Task DisplayImageAsync(FileResult photo)
    {
        try
        {
            if (photo.FullPath != null)
            {
                // Mostrar foto
                FileImage01.Source = ImageSource.FromFile(photo.FullPath);
            }
            else
            {
                var stream = await photo.OpenReadAsync();
                FileImage01.Source = ImageSource.FromStream(() => stream);
            }
        }
        catch (Exception ex)
        {
            await DisplayAlert("Error", $"Error al mostrar la imagen: {ex.Message}", "OK");
        }
    }

    /// <summary>
    /// Builds a random code of the given length from 62 characters (digits, then uppercase, then
    /// lowercase). random.Next(62) yields an index from 0 to 61, so every character is reachable.
    /// Length 0 returns an empty string, and a negative length makes the StringBuilder constructor
    /// throw ArgumentOutOfRangeException. The caller supplies the Random, so the same seed
    /// reproduces the same code.
    /// </summary>
    public static string GenerateCoupon(int length, Random random)
    {
        string caracteres = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

        // creating a StringBuilder object()  
        StringBuilder str_build = new StringBuilder(length);

        for (int i = 0; i < length; i++)
        {
            str_build.Append(caracteres[random.Next(caracteres.Length)]);
        }

        return str_build.ToString();


    }

    private void BtnCarga_Clicked(object sender, EventArgs e)
    {
        try
        {
            // Galeria catches its own exceptions and shows them in an alert, so this try block
            // only covers the call itself.
            Galeria();
        }
        catch (Exception)
        {
        }
    }

    private void BtnFoto_Clicked(object sender, EventArgs e)
    {
        Foto();
    }

    async void Foto()
    {
    }

    /// <summary>
    /// Accepts only the exact pattern dd/MM/yyyy HH:mm:ss with invariant culture: two-digit day and
    /// month, four-digit year and 24-hour time with seconds. It returns the date part with dashes
    /// and drops the time. A single-digit day, missing seconds or a null input makes TryParseExact
    /// fail, and the fallback text is returned instead of an exception.
    /// </summary>
    public static string GetDateString(string date)
    {
        if (DateTime.TryParseExact(date, "dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime parsedDate))
        {
            return parsedDate.ToString("dd-MM-yyyy");
        }

        return "Couldn't read the date";
    }

    private void Estados_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Only the third entry (index 2) shows the response field. Every other choice, including
        // -1 when nothing is selected, hides both controls.
        if (Estados.SelectedIndex == 2)
        {
            trespuesta.IsVisible = true;
            txtRespuesta.IsVisible = true;
        }
        else
        {
            trespuesta.IsVisible = false;
            txtRespuesta.IsVisible = false;
        }
    }

    private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        // Toggles the description box between 80 and 300. Any other current height, such as a
        // different starting value, goes to 80 on the first tap.
        if (txtDescripcion.HeightRequest == 80)
        {
            txtDescripcion.HeightRequest = 300;
        }
        else
        {
            txtDescripcion.HeightRequest = 80;
        }
    }
}
