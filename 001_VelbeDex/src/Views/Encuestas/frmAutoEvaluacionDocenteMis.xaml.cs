/*
 * Builds a grid of the current user's rows that still have no matching self-evaluation, and opens
 * the survey form for a row the user double-taps. CargarMisEncuestas reads two OData sources, both
 * filtered by the zero-padded Variables.g_idcont. The first gives the candidate rows and the
 * second gives the evaluations already stored. Each candidate with no matching evaluation goes
 * into cnd_incidenciascb, which is bound to sfGrid. A confirmed double tap stores the chosen row
 * in _encuestada and pushes frmAutoEvaluacionDocenteV2 modally. When the registered message
 * arrives, Refresh removes that row, so the collection and _encuestada are the state the handlers
 * share.
 */
using VelbeDex.Datos.Tablas;
using Syncfusion.Maui.DataGrid;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using Controls.UserDialogs.Maui;

namespace VelbeDex.Views.Encuestas;

public partial class frmAutoEvaluacionDocenteMis : ContentPage
{
	/// <summary>
	/// Rows still pending. CargarMisEncuestas fills it, Refresh removes from it, and it is the
	/// ItemsSource of sfGrid.
	/// </summary>
	ObservableCollection<vt_docentes_jefes_semestre> cnd_incidenciascb = new ObservableCollection<vt_docentes_jefes_semestre>();
	public string xTipoDeEncuesta = "";
	public string _semestre = "";
	public string _agenda = "";
	/// <summary>
	/// Row last confirmed in sfGrid_GridDoubleTapped. It stays null until then, so a message
	/// arriving earlier makes Remove find nothing and only redraws the grid.
	/// </summary>
	vt_docentes_jefes_semestre _encuestada;
	
	public frmAutoEvaluacionDocenteMis()
	{
		InitializeComponent();
		// Not awaited, so the constructor returns while both HTTP requests run. The grid gets its
		// columns and rows only once the task finishes, and any exception stays inside the
		// returned task.
		CargarMisEncuestas();		
		// When another page sends this message, Refresh drops the row whose survey was opened and
		// redraws the grid.
		WeakReferenceMessenger.Default.Register<App, string>(this, "CargarPrincipalEncuestasMess", (r, sender) =>{
			Refresh();
		});
	}
    /// <summary>
    /// Reassigns ItemsSource and calls sfGrid.Refresh so the grid redraws after the removal.
    /// </summary>
    private async void Refresh()
    {
        cnd_incidenciascb.Remove(_encuestada);
        sfGrid.ItemsSource = cnd_incidenciascb;
        sfGrid.Refresh();
    }
    protected override void OnAppearing()
    {
        var salir = Variables.g_salir;
    }
    private async void Volver()
    {
        await Navigation.PopModalAsync();
    }
    /// <summary>
    /// Task.Run with an async lambda unwraps the inner task, so t completes only when
    /// CargarMisEncuestas finishes. Wait blocks the calling thread until then, and an
    /// AggregateException from a failed load is swallowed.
    /// </summary>
    private async void CargaPrincipalEncuestas()
    {
        UserDialogs.Instance.Loading($"Cargando encuestas... ");
        Task<int> t = Task.Run(() =>
        {
            return  CargarMisEncuestas();
        });
        try
        {
            t.Wait();
        }
        catch (AggregateException)
        {
        }
        // Reached whether the load succeeded or failed, because the exception is caught above.
        UserDialogs.Instance.HideHud();
    }
    /// <summary>
    /// Sets up grid columns, fetches candidate rows and stored evaluations, and appends the
    /// unmatched candidates to cnd_incidenciascb. It returns 1 once it finishes; network or parsing
    /// errors propagate out of the task instead.
    /// </summary>
    public async Task<int> CargarMisEncuestas()
    {
        string apiUrl = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
        HttpClient client = new HttpClient();
        client.BaseAddress = new Uri(apiUrl);
        client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
        string uri = "";


        // The D10 format zero-pads an integer id to ten digits, for example 12345 becomes
        // 0000012345, matching the text form of agd_docente in the filter.
        uri = "vt_docentes_jefes_semestreOData?$filter=agd_docente eq '" + String.Format($"{Variables.g_idcont:D10}") + "'";
        var response = await client.GetAsync(uri);
        var items = response.Content.ReadAsStringAsync().Result;
        // An empty body skips all the column setup, the second request and the binding, so the
        // grid stays without columns or rows.
        if (items != "")
        {
            // Every column gets the same header style: a bold, centred 12-point label on a dark
            // grey background with Variables.BackHeaderColumna as text colour.
            DataGridColumn col1 = new DataGridTextColumn();
            col1.MappingName = "mdu_codigo";
            col1.CellTextAlignment = Microsoft.Maui.TextAlignment.Start;
            col1.Visible = true;
            col1.HeaderTemplate = new DataTemplate(() =>
            {
                var label = new Label { Text = "M" };
                label.BackgroundColor = Color.FromHex("555759");
                label.TextColor = Variables.BackHeaderColumna;
                label.FontAttributes = FontAttributes.Bold;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.FontSize = 12;
                label.VerticalTextAlignment = TextAlignment.Center;
                return label;
            });

            DataGridColumn col9 = new DataGridTextColumn();
            col9.MappingName = "mat_descripcion";
            col9.CellTextAlignment = Microsoft.Maui.TextAlignment.Start;
            col9.Visible = true;
            col9.HeaderTemplate = new DataTemplate(() =>
            {
                var label = new Label { Text = "Materia" };
                label.BackgroundColor = Color.FromHex("555759");
                label.TextColor = Variables.BackHeaderColumna;
                label.FontAttributes = FontAttributes.Bold;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.FontSize = 12;
                label.VerticalTextAlignment = TextAlignment.Center;
                return label;
            });

            DataGridColumn col4 = new DataGridTextColumn();
            col4.MappingName = "grp_grupo";
            col4.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            col4.Visible = false;
            col4.HeaderTemplate = new DataTemplate(() =>
            {
                var label = new Label { Text = "Grupo" };
                label.BackgroundColor = Color.FromHex("555759");
                label.TextColor = Variables.BackHeaderColumna;
                label.FontAttributes = FontAttributes.Bold;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.FontSize = 12;
                label.VerticalTextAlignment = TextAlignment.Center;
                return label;
            });

            DataGridColumn col5 = new DataGridTextColumn();
            col5.MappingName = "tur_horario";
            col5.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            col5.Visible = false;
            col5.HeaderTemplate = new DataTemplate(() =>
            {
                var label = new Label { Text = "Horario" };
                label.BackgroundColor = Color.FromHex("555759");
                label.TextColor = Variables.BackHeaderColumna;
                label.FontAttributes = FontAttributes.Bold;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.FontSize = 12;
                label.VerticalTextAlignment = TextAlignment.Center;
                return label;
            });

            DataGridColumn col6 = new DataGridTextColumn();
            col6.MappingName = "aul_codigo";
            col6.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            col6.Visible = false;
            col6.HeaderTemplate = new DataTemplate(() =>
            {
                var label = new Label { Text = "Aula" };
                label.BackgroundColor = Color.FromHex("555759");
                label.TextColor = Variables.BackHeaderColumna;
                label.FontAttributes = FontAttributes.Bold;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.FontSize = 12;
                label.VerticalTextAlignment = TextAlignment.Center;
                return label;
            });

            DataGridColumn col11 = new DataGridTextColumn();
            col11.MappingName = "sem_codigo";
            col11.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            col11.Visible = false;
            col11.HeaderTemplate = new DataTemplate(() =>
            {
                var label = new Label { Text = "Sem" };
                label.BackgroundColor = Color.FromHex("555759");
                label.TextColor = Variables.BackHeaderColumna;
                label.FontAttributes = FontAttributes.Bold;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.FontSize = 12;
                label.VerticalTextAlignment = TextAlignment.Center;
                return label;
            });


            DataGridColumn col2 = new DataGridTextColumn();
            col2.MappingName = "mat_codigo";
            col2.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            col2.Visible = false;
            col2.HeaderTemplate = new DataTemplate(() =>
            {
                var label = new Label { Text = "CodMat" };
                label.BackgroundColor = Color.FromHex("555759");
                label.TextColor = Variables.BackHeaderColumna;
                label.FontAttributes = FontAttributes.Bold;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.FontSize = 12;
                label.VerticalTextAlignment = TextAlignment.Center;
                return label;
            });

            DataGridColumn col0 = new DataGridTextColumn();
            col0.MappingName = "agd_docente";
            col0.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            col0.Visible = true;
            col0.HeaderTemplate = new DataTemplate(() =>
            {
                var label = new Label { Text = "Agenda" };
                label.BackgroundColor = Color.FromHex("555759");
                label.TextColor = Variables.BackHeaderColumna;
                label.FontAttributes = FontAttributes.Bold;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.FontSize = 12;
                label.VerticalTextAlignment = TextAlignment.Center;
                return label;
            });


            DataGridColumn col7 = new DataGridTextColumn();
            col7.MappingName = "docente";
            col7.CellTextAlignment = Microsoft.Maui.TextAlignment.Start;
            col7.Visible = true;
            col7.HeaderTemplate = new DataTemplate(() =>
            {
                var label = new Label { Text = "Docente" };
                label.BackgroundColor = Color.FromHex("555759");
                label.TextColor = Variables.BackHeaderColumna;
                label.FontAttributes = FontAttributes.Bold;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.FontSize = 12;
                label.VerticalTextAlignment = TextAlignment.Center;
                return label;
            });


            // Only these two columns are attached, in this order; sfGrid_GridLoaded sizes them by
            // index 0 and 1. Each call to CargarMisEncuestas appends both again.
            sfGrid.Columns.Add(col0);
            sfGrid.Columns.Add(col7);
           

            // o.value holds the candidate rows; a response without a value array leaves it null
            // and the Count below throws.
            ODataEncuestasAlDocenteTodosLosDocentes o = JsonConvert.DeserializeObject<ODataEncuestasAlDocenteTodosLosDocentes>(items);

            int CantidadServerHD = o.value.Count();

            // The stored evaluations come from a different base address, Variables.IPOdata, with a
            // fresh HttpClient.
            apiUrl = Variables.IPOdata;
            client = new HttpClient();
            client.BaseAddress = new Uri(apiUrl);
            client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

            // Filters on agd_evaluador rather than agd_docente, using the same ten-digit id.
            uri = "AutoEvaluacionDocenteV2OData?$filter=agd_evaluador eq '" + String.Format($"{Variables.g_idcont:D10}") + "'";
            response = await client.GetAsync(uri);
            items = response.Content.ReadAsStringAsync().Result;
            ODataMiAutoevaluacion y = JsonConvert.DeserializeObject<ODataMiAutoevaluacion>(items);

            int CantidadServerAutoevaluacion = y.value.Count();

            // A candidate i counts as done only if some evaluation j has the same sem_codigo, its
            // agd_docente padded with D10 equals the candidate's agd_docente, and its trimmed
            // agd_evaluador text equals that same agd_docente. Example: candidate agd_docente
            // "0000012345" in semester S1 is matched by an evaluation with sem_codigo S1,
            // agd_docente 12345 and agd_evaluador "0000012345". That candidate is then not added.
            bool encontrePendiente = false;
            for (int i = 0; i < CantidadServerHD; ++i)
            {
                encontrePendiente = true;
                // With no stored evaluations every candidate stays pending; the else branch keeps
                // the flag true as set above.
                if (y.value.Count() > 0) {
                    for (int j = 0; j < CantidadServerAutoevaluacion; ++j)
                    {
                        var docentelimpio = string.Format($"{y.value[j].agd_docente:D10}");
                        if ((y.value[j].sem_codigo == o.value[i].sem_codigo) && (docentelimpio == o.value[i].agd_docente) && (y.value[j].agd_evaluador.ToString().Trim() == o.value[i].agd_docente))
                            {
                                encontrePendiente = false;
                                break;
                            }
                          
                    }
                }else encontrePendiente = true;

                // Only agd_jefe, agd_docente, sem_codigo and docente are copied into the new row,
                // so the other properties keep their defaults.
                if (encontrePendiente == true)
                    cnd_incidenciascb.Add(new vt_docentes_jefes_semestre
                    {
                        agd_jefe = @o.value[i].agd_jefe,
                        agd_docente = @o.value[i].agd_docente,
                        sem_codigo = @o.value[i].sem_codigo,
                        docente = @o.value[i].docente

                    });


            }

            // Turning off auto-generation keeps the grid to the two columns added above.
            sfGrid.AutoGenerateColumnsMode = AutoGenerateColumnsMode.None;
            sfGrid.ItemsSource = cnd_incidenciascb;
            // Each call adds another subscription, so the width handler can run more than once.
            sfGrid.DataGridLoaded += sfGrid_GridLoaded;
        }
        return 1;
    }
    /// <summary>
    /// Splits the grid width in percentage steps: 25% for the first column and 70% for the second.
    /// For a width of 400, w is 4, giving widths of 100 and 280. It needs both columns to exist.
    /// </summary>
    private void sfGrid_GridLoaded(object sender, EventArgs e)
    {
        double w = sfGrid.Width / 100;
        sfGrid.Columns[0].Width = w * 25;
        sfGrid.Columns[1].Width = w * 70;

    }

    /// <summary>
    /// Only the "Aceptar" choice does anything. A tap whose RowData is not a
    /// vt_docentes_jefes_semestre leaves without opening the form.
    /// </summary>
    private async void sfGrid_GridDoubleTapped(object sender, Syncfusion.Maui.DataGrid.DataGridCellDoubleTappedEventArgs e)
    {
        string action = await DisplayActionSheet("Realizar la encuesta?", "Aceptar", "Cancelar");
        switch (action)
        {
            case "Aceptar":

                String xsem_codigo = "";
                String xagd_jefe = "";
                String xagd_docente = "";
                String xnom_docente = "";

                var rowIndex = sfGrid.CurrentCell;
                var selectedRow = e.RowData as vt_docentes_jefes_semestre;
                if (selectedRow == null)
                    break;
                // Stored before navigating, so that a later "CargarPrincipalEncuestasMess" message
                // makes Refresh drop exactly this row.
                _encuestada = selectedRow;

                xsem_codigo = selectedRow.sem_codigo;
                xagd_jefe = selectedRow.agd_jefe;
                xagd_docente = selectedRow.agd_docente;
                xnom_docente = selectedRow.docente;


                // Clears the shared Variables.g_Responsable and stamps Variables.g_FechaFin with
                // the current time before the form opens.
                Variables.g_Responsable = "";
                Variables.g_FechaFin = DateTime.Now;

                // Arguments go in the order semester, docente, jefe, name; docente comes before
                // jefe here, unlike the order the locals are declared in.
                await Navigation.PushModalAsync(new frmAutoEvaluacionDocenteV2(xsem_codigo, xagd_docente, xagd_jefe, xnom_docente));
                break;
            case "Cancelar":
                break;

            default:
                break;

        }
    }

    private void sfGrid_CellDoubleTapped(object sender, Syncfusion.Maui.DataGrid.DataGridCellDoubleTappedEventArgs e)
    {
    }

    /// <summary>
    /// Envelope for an OData JSON response: the "odata.metadata" property plus a value array, here
    /// of stored EncuestasAlDocenteV2 evaluations from the second query.
    /// </summary>
    public class ODataMiAutoevaluacion
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<EncuestasAlDocenteV2> value { get; set; }
    }


    /// <summary>
    /// Same envelope for the candidate rows from the first query.
    /// </summary>
    public class ODataEncuestasAlDocenteTodosLosDocentes
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<vt_docentes_jefes_semestre> value { get; set; }
    }


    /// <summary>
    /// Same envelope shape for EncuestasCalidad items.
    /// </summary>
    public class ODataEncuestasCalidad
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<EncuestasCalidad> value { get; set; }
    }
   
}
