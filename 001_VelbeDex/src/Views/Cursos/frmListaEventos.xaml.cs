#nullable disable
using Newtonsoft.Json;

namespace VelbeDex.Views.Cursos;

/// <summary>
/// "Elegir evento": lists the event sessions (vt_eventos) and makes the tapped one the event that
/// frmMenuEventos shows and frmEntradaEventos registers attendees to.
/// </summary>
public partial class frmListaEventos : ContentPage
{
    /// <summary>
    /// One session (conference) of a main event, in a room, from fechaDesde to fechaHasta.
    /// </summary>
    public class vt_eventos
    {
        public int gestion { get; set; }
        public string idEventoPrincipal { get; set; }
        public string nombreEventoPrincipal { get; set; }
        public string idConferencia { get; set; }
        public string nombreConferencia { get; set; }
        public string idAula { get; set; }
        public string nombreAula { get; set; }
        public DateTime fechaDesde { get; set; }
        public DateTime fechaHasta { get; set; }
    }

    public class ODataEventos
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<vt_eventos> value { get; set; }
    }

    public frmListaEventos()
    {
        InitializeComponent();
        CargarEventos();
    }

    private async void CargarEventos()
    {
        try
        {
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/");
            client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            HttpResponseMessage response = await client.GetAsync("vt_eventosOData?$orderby=fechaDesde asc, nombreConferencia asc");
            string json = await response.Content.ReadAsStringAsync();
            ODataEventos eventos = response.IsSuccessStatusCode ? JsonConvert.DeserializeObject<ODataEventos>(json) : null;
            if (eventos?.value == null || eventos.value.Count == 0)
            {
                lblMensaje.Text = "No hay eventos disponibles";
                return;
            }
            lvEventos.ItemsSource = eventos.value;
        }
        catch (Exception ex)
        {
            await DisplayAlert("Welnerix", "No se pudo cargar la lista de eventos: " + ex.Message, "Ok");
        }
    }

    private async void lvEventos_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        if (e.Item is not vt_eventos evento)
            return;

        Variables.ev_gestion = evento.gestion;
        Variables.ev_idEventoPrincipal = evento.idEventoPrincipal;
        Variables.ev_nombreEventoPrincipal = evento.nombreEventoPrincipal;
        Variables.ev_idConferencia = evento.idConferencia;
        Variables.ev_nombreConferencia = evento.nombreConferencia;
        Variables.ev_idAula = evento.idAula;
        Variables.ev_nombreAula = evento.nombreAula;
        Variables.ev_fechaDesde = evento.fechaDesde;
        Variables.ev_fechaHasta = evento.fechaHasta;
        Variables.ev_asistentes = 0;

        // frmMenuEventos refreshes its cards on this message.
        WeakReferenceMessenger.Default.Send((App)Application.Current, "ActualizarDatosEventos");
        await Navigation.PopAsync();
    }
}
