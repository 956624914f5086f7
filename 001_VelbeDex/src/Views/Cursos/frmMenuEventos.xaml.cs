/*
 * Event menu page. The constructor shows the current time, optionally shifted back four hours, and
 * subscribes to two messenger messages. One message copies the selected event, conference, room
 * and date range from the shared Variables into the labels, and the other calls ParsearQR. The
 * button handlers push other pages onto the navigation stack, guarded either by
 * Variables.g_abrepopup or by a chosen event id. The time switch rewrites the clock label and
 * stores its state in Variables.ev_horaBol, which the constructor reads the next time the page is
 * created.
 */
#nullable disable
using Newtonsoft.Json;

namespace VelbeDex.Views.Cursos;

public partial class frmMenuEventos : ContentPage
{
    public Cnd_IncidenciasHDDB cnd_IncidenciasHDcrud;
    public Cnd_IncidenciasHD cnd_IncidenciasHDdb;
    public Cnd_Sincro cnd_sincro;
    public Cnd_SincroCRUD cnd_sincroCRUD;

    public Cnd_IncidenciasDTDB cnd_IncidenciasDTcrud;
    public Cnd_IncidenciasDT cnd_IncidenciasDTdb;

    public frmMenuEventos()
    {
        InitializeComponent();
        // idEvento starts empty, so _frmLeerQR refuses to open the entry page until the
        // "ActualizarDatosEventos" message fills it in.
        idEvento.Text = "";

        if (Variables.ev_horaBol)
            horaActual.Text = DateTime.Now.AddHours(-4).ToString("dd-MM-yyyy HH:mm");
        else
            horaActual.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm");
        Title= "Eventos Welnerix";
        // Clearing the flag lets the list and access buttons navigate, since both skip navigation
        // while it is true.
        Variables.g_abrepopup = false;
       
        // The handler only reads Variables, so those values must be set before the message is
        // sent.
        WeakReferenceMessenger.Default.Register<App, string>(this, "ActualizarDatosEventos", (r, sender) =>
        {
            idEvento.Text = Variables.ev_idEventoPrincipal;
            nombreEvento.Text = Variables.ev_nombreEventoPrincipal;
            idConferencia.Text = Variables.ev_idConferencia;
            nombreConfencia.Text = Variables.ev_nombreConferencia;
            idAula.Text = Variables.ev_idAula;
            nombreAula.Text = Variables.ev_nombreAula;
            // Date and time labels come from the same two DateTime values, so a start of 14:30
            // shows "14:30:00" in horaDesde.
            fechaDesde.Text = Variables.ev_fechaDesde.ToString("dd/MM/yyyy");
            fechaHasta.Text = Variables.ev_fechaHasta.ToString("dd/MM/yyyy");
            horaDesde.Text = Variables.ev_fechaDesde.ToString("HH:mm:ss");
            horaHasta.Text = Variables.ev_fechaHasta.ToString("HH:mm:ss");
        });

        WeakReferenceMessenger.Default.Register<App, string>(this, "ParseQR", (r, sender) =>
        {
            ParsearQR();
        });
    }
    private async void _frmListaInvitados()
    {
        
        if (!Variables.g_abrepopup)
        {
            await Navigation.PushAsync(new frmListaEventos());
        }

    }
    private async void _frmGenerarAcceso()
    {
        // These globals are set even when the push below is skipped because the popup flag is
        // true.
        Variables.g_Formulario = "SoloOtrasTransacciones";
        Variables.g_salir = false;
        if (!Variables.g_abrepopup)
        {
            await Navigation.PushAsync(new frmEstudianteCursosQR());
        }
    }
    
    private async void _frmLeerQR()
    {
        // Clears any earlier scan before the entry page opens.
        Variables.strQR = "";

        // Because of Trim, a label holding only spaces counts as no event chosen.
        if (idEvento.Text.Trim() != "")
        {
            await Navigation.PushAsync(new frmEntradaEventos());
        }
        else
        {
            await DisplayAlert("Welnerix", "Debe elegir un evento", "Ok");
        }
    }
    private async void ParsearQR()
    {
    }
    private async Task<int> LeerQR()
    {
        await Navigation.PushAsync(new frmEstudianteCursosQR());
        return 0;
    }

    private void btnLeerQR_Clicked(object sender, EventArgs e)
    {        
        _frmLeerQR();
    }

    private void btnAcceso_Clicked(object sender, EventArgs e)
    {
        _frmGenerarAcceso();
    }

    private void btnListaInvitados_Clicked(object sender, EventArgs e)
    {
        _frmListaInvitados();
    }

    private void Hora4_StateChanged(object sender, Syncfusion.Maui.Buttons.SwitchStateChangedEventArgs e)
    {
       

        // When on, four hours are subtracted from device time, so 10:15 shows as 06:15.
        if (e.NewValue==true)
            horaActual.Text = DateTime.Now.AddHours(-4).ToString("dd-MM-yyyy HH:mm");
        else
            horaActual.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm");

        // Storing the switch state makes the constructor apply the same offset the next time the
        // page is created.
        Variables.ev_horaBol = e.NewValue.Value;
    }
   
    public class ODataHD
    {
        /// <summary>
        /// The JSON key contains a dot, so it needs an explicit mapping, while value matches the
        /// payload's lowercase key by name.
        /// </summary>
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<Cnd_IncidenciasHD> value { get; set; }
    }
    public class ODataDT
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<Cnd_IncidenciasDT> value { get; set; }
    }

} 
