/*
 * Shows a student's class schedule in a Syncfusion data grid, using rows fetched from an OData
 * REST service. The constructor can first copy a locally stored record into the shared Variables
 * globals. It then starts the load without awaiting it. CargarMateriaAula uses
 * Variables.g_alm_registro to query the service, turns the JSON into fa_MateriaAula rows and binds
 * them to sfGrid. It also hooks a handler that sizes the columns once the grid has loaded. Tapping
 * a row opens that row's linkwp link with the system launcher, or shows an alert when the row has
 * no link.
 */
using VelbeDex.Datos.Tablas;
using VelbeDex.Views.AvisosYNotificaciones;
using Controls.UserDialogs.Maui;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using Syncfusion.Maui.DataGrid;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http.Headers;

namespace VelbeDex.Views.Notas;

public partial class frmHorariosFront : ContentPage
{
    /// <summary>
    /// One schedule row, deserialized from the service JSON by property name; the grid columns bind
    /// to these names through MappingName.
    /// </summary>
    public class fa_MateriaAula
    {
        public string sem_codigo { get; set; }
        public string mdu_codigo { get; set; }
        public string alm_registro { get; set; }
        public string mat_codigo { get; set; }
        public string mat_descripcion { get; set; }
        public string grp_grupo { get; set; }
        public string docente { get; set; }
        public string aul_codigo { get; set; }
        public string tur_horario { get; set; }
        public string linkwp { get; set; }
        public string mdu_fchInicio { get; set; }
    }

    /// <summary>
    /// Shape of the OData JSON response: a metadata string plus a "value" array that holds the
    /// rows.
    /// </summary>
    public class ODataMateriaAula
    {
        /// <summary>
        /// The JSON key contains a dot, which a C# identifier cannot, so the key is mapped
        /// explicitly.
        /// </summary>
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<fa_MateriaAula> value { get; set; }
    }

    public frmHorariosFront()
	{
        InitializeComponent();

        // Outside student mode, the globals come from the first local Temporal record, including
        // the alm_registro that the query below filters on. An empty source leaves every global
        // unchanged.
        if (!Variables.g_StudentMode) {
            IEnumerable<Temporal> source = new Glb_AdOrganiCRUD().Get_Temporal();
            if (source.Count() != 0) {
                Variables.g_nombre = source.ElementAt(0).NOMBRE;
                Variables.g_condo = source.ElementAt(0).idCondominio;
                Variables.g_idcont = source.ElementAt(0).IDcont;
                Variables.g_alm_registro = source.ElementAt(0).alm_registro;
                Variables.g_tipouser = source.ElementAt(0).IDcont;
                Variables.g_torre = source.ElementAt(0).idTorre;
                Variables.g_piso = source.ElementAt(0).Piso;
                Variables.g_dpto = source.ElementAt(0).Depto;
                Variables.g_email = source.ElementAt(0).Email;
                Variables.g_nombreCondominio = source.ElementAt(0).NombreCondominio;
                Variables.g_nombreTorre = source.ElementAt(0).NombreTorre;
                Variables.g_crr_descripcion = source.ElementAt(0).crr_descripcion;
                Variables.g_crr_codigo = source.ElementAt(0).crr_codigo;
                Variables.g_pns_codigo = source.ElementAt(0).pns_codigo;
                Variables.g_mdl_codigo = source.ElementAt(0).mdl_codigo;
                Variables.g_tipoPerso = source.ElementAt(0).Tperso;
                Variables.g_tipoPerso = source.ElementAt(0).Tperso;
                Variables.g_Dias_Avisos = source.ElementAt(0).CantidadDiasNotificaciones;
                Variables.g_Duracion_Consultas = source.ElementAt(0).DuracionCita;
                Variables.g_Cantidad_Consultas = source.ElementAt(0).CantidadConsultas;
                Variables.g_agd_codigo = source.ElementAt(0).agd_codigo;
            }
        }
        Title = "Mis Horarios " ;
        // The load starts here without blocking the constructor. CargarMateriaAula starts on the UI
        // thread, and its await continuations return there to fill the grid.
        CargarInicio();
        
    }

    private async void ComprobarEstudiante() { await Navigation.PushModalAsync(new NavigationPage(new frmAvisosYNotificaciones())); }

    /// <summary>
    /// async void, so exceptions cannot reach the constructor. Failures from CargarMateriaAula,
    /// such as network errors, bad JSON or a null registro, are caught here and shown as an alert.
    /// MostrarMensaje runs after success and after failure alike.
    /// </summary>
    private async void CargarInicio()
    {
        try
        {
            await this.CargarMateriaAula();
        }
        catch (Exception ex)
        {
            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Ok");
        }
        MostrarMensaje();
    }

    /// <summary>
    /// The 200 ms wait happens before the progress HUD is hidden.
    /// </summary>
    private async void CerrarIndicador()
	{
		await Task.Delay(200);
		UserDialogs.Instance.HideHud();
	}

	protected override async void OnAppearing()
	{
		base.OnAppearing();
	}

	/// <summary>
	/// Always returns false.
	/// </summary>
	private bool VerificarDatos()
	{
		return false;
	}

	private async Task ClosePage()
	{
		await Navigation.PopModalAsync();
	}

	private async void MostrarMensaje()
	{
    }

    /// <summary>
    /// Splits the grid's current width into hundredths and hands out 5, 30, 10, 12, 10 and 30 of
    /// them to the first six columns, 97% in all. For example, a width of 800 gives 8 per unit, so
    /// the widths are 40, 240, 80, 96, 80 and 240. The grid needs at least six columns, or the
    /// indexing throws.
    /// </summary>
    private void sfGrid_GridLoaded(object sender, EventArgs e)
    {
        var widthgrid = sfGrid.Width / 100;
        sfGrid.Columns[0].Width = widthgrid * 5;
        sfGrid.Columns[1].Width = widthgrid * 30;
        sfGrid.Columns[2].Width = widthgrid * 10;
        sfGrid.Columns[3].Width = widthgrid * 12;
        sfGrid.Columns[4].Width = widthgrid * 10;
        sfGrid.Columns[5].Width = widthgrid * 30;
    }

    public async Task<int> CargarMateriaAula()
    {
        // The base ends in "/", so the relative query below is appended to it rather than
        // replacing its last segment.
        string url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";

        HttpClient client = new HttpClient();
        client.BaseAddress = new Uri(url);
        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

        // The registro is left-padded with zeros to 10 characters, so "12345" becomes
        // "0000012345". Single quotes are then doubled for the OData string literal, and the
        // result is percent-encoded for the URL. A null g_alm_registro throws here.
        string registro = Uri.EscapeDataString(Variables.g_alm_registro.PadLeft(10, '0').Replace("'", "''"));
        // Rows are filtered to this one registro and sorted by mdu_codigo ascending.
        string urlToken = $"vt_alumnos_materias_docentesOData?$filter=alm_registro eq '{registro}'&$orderby=mdu_codigo asc";
        HttpResponseMessage response = await client.GetAsync(urlToken);
        string responseValue = await response.Content.ReadAsStringAsync();

        // An error status or an empty body skips all grid setup, and the method still returns 1.
        // The caller never looks at the result anyway.
        if (response.IsSuccessStatusCode && responseValue != "")
        {
            //Codigo Materia.
            DataGridTextColumn materiaAula1 = new DataGridTextColumn();
            materiaAula1.MappingName = "mdu_codigo";
            materiaAula1.CellTextAlignment = Microsoft.Maui.TextAlignment.Start;
            materiaAula1.Visible = true;

            //Materia.
            DataGridTextColumn materiaAula2 = new DataGridTextColumn();
            materiaAula2.MappingName = "mat_descripcion";
            materiaAula2.CellTextAlignment = Microsoft.Maui.TextAlignment.Start;
            materiaAula2.Visible = true;

            //Grupo.
            DataGridTextColumn materiaAula3 = new DataGridTextColumn();
            materiaAula3.MappingName = "grp_grupo";
            materiaAula3.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            materiaAula3.Visible = true;

            //Horario.
            DataGridTextColumn materiaAula7 = new DataGridTextColumn();
            materiaAula7.MappingName = "tur_horario";
            materiaAula7.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            materiaAula7.Visible = true;

            //Codigo Aula.
            DataGridTextColumn materiaAula4 = new DataGridTextColumn();
            materiaAula4.MappingName = "aul_codigo";
            materiaAula4.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            materiaAula4.Visible = true;

            //Docente.
            DataGridTextColumn materiaAula5 = new DataGridTextColumn();
            materiaAula5.MappingName = "docente";
            materiaAula5.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            materiaAula5.Visible = true;

            //WhatsApp.
            DataGridTextColumn materiaAula6 = new DataGridTextColumn();
            materiaAula6.MappingName = "linkwp";
            materiaAula6.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            materiaAula6.Visible = true;
            // This WhatsApp link column gets a fixed width of 40 instead of a share of the grid
            // width.
            materiaAula6.Width = 40;

            var J = JsonConvert.DeserializeObject<ODataMateriaAula>(responseValue);

            // If the body has no "value" array, J.value is null and Count throws. CargarInicio
            // catches the exception.
            var num = J.value.Count();

            ObservableCollection<fa_MateriaAula> materiaAula = new ObservableCollection<fa_MateriaAula>();
            for (int i = 0; i < num; i++)
            {
                // Only the displayed fields are copied, so sem_codigo, alm_registro and mat_codigo
                // stay null on these rows.
                materiaAula.Add(new fa_MateriaAula()
                {
                    mdu_codigo = J.value[i].mdu_codigo,
                    mat_descripcion = J.value[i].mat_descripcion,
                    grp_grupo = J.value[i].grp_grupo,
                    tur_horario = J.value[i].tur_horario,
                    aul_codigo = J.value[i].aul_codigo,
                    docente = J.value[i].docente,
                    linkwp = J.value[i].linkwp,
                    mdu_fchInicio = J.value[i].mdu_fchInicio,
                });
            }

            // With auto-generation off, the grid does not create columns from the fa_MateriaAula
            // properties.
            sfGrid.AutoGenerateColumnsMode = AutoGenerateColumnsMode.None;
            sfGrid.ItemsSource = materiaAula;
            // Each call adds another subscription, so the width sizing runs once for every
            // subscription when the grid loads.
            sfGrid.DataGridLoaded += sfGrid_GridLoaded;
        }
        return 1;
    }
    /// <summary>
    /// A tap on any cell treats the row as a whole. The row's data is cast back to the
    /// fa_MateriaAula that was bound above.
    /// </summary>
    private async void sfGrid_GridTapped(object sender, DataGridCellTappedEventArgs e)
    {
        var materiaAula = (fa_MateriaAula)e.RowData;

        if (!string.IsNullOrWhiteSpace(materiaAula.linkwp))
        {
            try
            {
                // The link is trimmed before opening, and any launcher failure is reported in an
                // alert instead of being thrown.
                await Launcher.Default.OpenAsync(materiaAula.linkwp.Trim());
            }
            catch (Exception ex)
            {
                await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Error", $"No se pudo abrir el enlace: {ex.Message}", "Ok");
            }
        }
        else
        {
            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Welnerix", "El enlace al grupo de WP no ha sido creado todavía", "Ok");
        }
        //aquí abrimos el WP de un grupo del Horario
    }
}
