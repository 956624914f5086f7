/*
 * Looks up a student by registration number through the server's OData endpoint and, on a match,
 * shows the record on this page and copies its key codes into static Variables fields. The search
 * button starts CargarEstudiante, which pads the typed number to ten characters, builds a $filter
 * query, reads the JSON into ODataAlumnos and fills the entries and labels from the first returned
 * row. The clear button hides those same controls, blanks most of them and turns g_StudentMode
 * back off, while the code fields in Variables keep the last student loaded. Failures are reported
 * through alert dialogs.
 */
using VelbeDex.Datos.Tablas;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http.Headers;
using static VelbeDex.Views.DatosPersonales.frmDatosPersonales;
using Controls.UserDialogs.Maui;
using Microsoft.Maui.Controls;
namespace VelbeDex.Views.CambiarUsuario;

public partial class frmCambiarUsuario : ContentPage
{
    public ODataAlumnos alumnos;
    public frmCambiarUsuario()
	{
		InitializeComponent();
    }
    private async void CargarEstudiante()
    {
        // The loading HUD stays up through the one-second delay and the request; it is hidden once
        // a response arrives or in the HttpRequestException and TaskCanceledException handlers.
        UserDialogs.Instance.Loading("Recuperando información de " + txtRegistro.Text);
        await Task.Delay(1000);
        ODataAlumnos alumnos = null;
        // The client's base address is the server root plus RestApi/oData/, so the query strings
        // below are relative entity paths.
        string url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
        HttpClient _client = new HttpClient();
        _client.BaseAddress = new Uri(url);
        _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        string consulta = "";
        int myInt = 0;
        string agenda_alumno= "";
        try
        {
            // Numeric input is reformatted as a ten-digit, zero-padded string, so 1234 becomes
            // 0000001234 to match the stored key format.
            myInt = int.Parse(txtRegistro.Text);
             // The extra clause adds an alternative match on the same registro, and $orderby=Tipo
             // desc sorts the rows so that index 0, used below, is the one with the highest Tipo.
             agenda_alumno = " or (alm_registro eq agd_codigo and alm_registro eq  '" + String.Format(String.Format("{0:D10}", myInt)) + "')&$orderby=Tipo desc ";
            consulta = "vt_alumnosOData?$filter=alm_registro eq '" + String.Format(String.Format("{0:D10}", myInt)) + "'"  +agenda_alumno;
        }
        catch (Exception)
        {
            // Reached when int.Parse fails, for example on letters or a value beyond int range.
            // The text is left-padded to ten characters ("A12" becomes "0000000A12"), single
            // quotes are doubled for an OData string literal, and the result is URI-escaped.
            string registro = Uri.EscapeDataString(txtRegistro.Text.PadLeft(10, '0').Replace("'", "''"));
            agenda_alumno = " or (alm_registro eq agd_codigo and alm_registro eq  '" + registro + "')&$orderby=Tipo desc ";
            consulta = "vt_alumnosOData?$filter=alm_registro eq '" + registro + "'"  + agenda_alumno;
        }

        try
        {
            HttpResponseMessage response = await _client.GetAsync(consulta);
            UserDialogs.Instance.HideHud();
            if (response.IsSuccessStatusCode)
            {
                // The body is read by blocking on the task's Result, not by awaiting it.
                string s = response.Content.ReadAsStringAsync().Result;
                JsonSerializerSettings settings = new JsonSerializerSettings();
                // Nulls and JSON members with no matching property are skipped, so ODataAlumnos
                // only needs the fields this page reads.
                settings.NullValueHandling = NullValueHandling.Ignore;
                settings.MissingMemberHandling = MissingMemberHandling.Ignore;
                try
                {
                    alumnos = JsonConvert.DeserializeObject<ODataAlumnos>(s, settings);
                }
                catch (Exception e)
                {
                    // Only a WebException gets an alert here. After any other deserialization
                    // failure alumnos stays null, the Count call below throws, and the final catch
                    // shows the connection message.
                    if (e is WebException)
                    {
                        await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Welnerix", "Estudiante no existe", "Ok");

                    }
                }
                // value holds the rows matched by the filter; an empty list means no student has
                // that registro.
                int rows = alumnos.value.Count();
                if (rows == 0)
                {
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Welnerix", "Estudiante no existe", "Ok");
                    return;
                }
                else
                if (rows >= 1)
                {
                    // Cargar estudiante
                    Variables.g_agd_codigo = alumnos.value[0].agd_codigo;
                    // These codes are stored in static Variables fields, so they keep the loaded
                    // student's values after this page is left or cleared.
                    Variables.g_alm_registro = alumnos.value[0].alm_registro;
                    Variables.g_crr_codigo = alumnos.value[0].crr_codigo;
                    Variables.g_pns_codigo = alumnos.value[0].pns_codigo;
                    Variables.g_mdl_codigo = alumnos.value[0].mdl_codigo;
                    txtAgenda.Text = Variables.g_agd_codigo;
                    txtNombre.Text = alumnos.value[0].NOMBRE;
                    txtCarrera.Text = alumnos.value[0].crr_descripcion.Trim();
                    txtSem.Text = alumnos.value[0].sem_primera_materia;
                    txtEstado.Text = alumnos.value[0].tstd_descripcion;
                    txtDocto.Text = alumnos.value[0].agd_docnro;
                    txtPensum.Text=alumnos.value[0].pns_codigo;
                    txtModalidad.Text=alumnos.value[0].mdl_descripcion; 
                    // Mostrar
                    txtSem.IsVisible = true;
                    txtPensum.IsVisible = true;
                    txtModalidad.IsVisible = true ;
                    txtEstado.IsVisible= true ;
                    txtCarrera.IsVisible= true ;
                    txtAgenda.IsVisible= true ;
                    txtNombre.IsVisible= true ;
                    txtDocto.IsVisible= true ;
                    lblSem.IsVisible=true ;
                    lblPensum.IsVisible=true ;
                    lblModalidad.IsVisible=true ;
                    lblEstado.IsVisible = true ;
                    lblCarrera.IsVisible = true ;
                    lblAgenda.IsVisible= true ;
                    lblNombre.IsVisible = true ;
                    lblDocto.IsVisible = true ;
                    // Set only after a successful load and reset to false by btnLimpiar.
                    Variables.g_StudentMode = true;
                }
                else
                {
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Sistema", "Elegir Perfil", "Ok");
                    return;
                }




            }
            else
            {
                // A non-success status code covers both an unreachable server and a lookup the
                // server rejects, so the message names both.
                await this.DisplayAlert("Welnerix", "No tiene conexión a Internet/Registro no existe.", "Ok");
            }
        }
        catch (WebException we)
        {
            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conexión", "Existe un problema con la conexión a Internet", "Ok");
            
        }
        catch (ArgumentNullException argNullEx)
        {
           
        }
        catch (InvalidOperationException invOpEx)
        {
            
        }
        catch (HttpRequestException httpReqEx)
        {
            UserDialogs.Instance.HideHud();
            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conexión", "Existe un problema con la conexión a Internet", "Ok");
        }
        catch (TaskCanceledException tcex)
        {
            UserDialogs.Instance.HideHud();
            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conexión", "Existe un problema con la conexión a Internet", "Ok");
        }
        catch (Exception ex)
        {
            
            string mensaje = ex.Message;
            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conexión", "Existe un problema con la conexión a Internet", "Ok");
        }
    }

    private void btnValidar_Clicked(object sender, EventArgs e)
    {

    }

    private void btnValidar_Clicked_1(object sender, EventArgs e)
    {

    }

    private void btnBuscar_Clicked(object sender, EventArgs e)
    {
        // The call is not awaited, so the handler returns at once while the lookup runs and
        // updates the page when the response arrives.
        CargarEstudiante();
    }

    private void btnLimpiar_Clicked(object sender, EventArgs e)
    {
        // txtDocto is hidden below but its text is not blanked, and the code fields in Variables
        // are left unchanged.
        txtAgenda.Text = "";
        txtNombre.Text = "";
        txtCarrera.Text = "";
        txtEstado.Text = "";
        txtModalidad.Text = ""; 
        txtPensum.Text = "";
        txtSem.Text = ""; 
        txtSem.IsVisible = false;
        txtPensum.IsVisible = false;
        txtModalidad.IsVisible = false ;
        txtEstado.IsVisible=false ;
        txtCarrera.IsVisible=false ;
        txtAgenda.IsVisible=false ;
        txtNombre.IsVisible=false ;
        txtDocto.IsVisible= false ;
        lblSem.IsVisible= false ;
        lblPensum.IsVisible= false ;
        lblModalidad.IsVisible= false ;
        lblEstado.IsVisible= false ;
        lblCarrera.IsVisible= false ;
        lblAgenda.IsVisible= false ;
        lblNombre.IsVisible= false ;
        lblDocto.IsVisible= false ;
        // Marks that no student is loaded, undoing the flag set in CargarEstudiante.
        Variables.g_StudentMode = false;
    }
}
