/*
 * Loads one student's partial grades from an OData service and shows them as a table on a modal
 * page. When the app is not in student mode, the constructor first copies the first locally stored
 * record into the global Variables. It then titles the page with the registration number and
 * queues the load on the dispatcher. CargarNotasParciales builds seven grid columns, binds one row
 * per subject with a computed total, and hooks sfGrid_GridLoaded so the column widths are set once
 * the grid has loaded. The progress HUD is hidden two seconds after the load finishes.
 */
using VelbeDex.Utiles;
using Newtonsoft.Json;
using Syncfusion.Maui.DataGrid;
using System.Net.Http.Headers;
using System.Collections.ObjectModel;

using System.Threading.Tasks;
using VelbeDex.ViewModel;

namespace VelbeDex.Views.Notas;

public partial class frmNotasParciales : ContentPage
{
	public frmNotasParciales()
	{
		InitializeComponent();
        // The toolbar button closes the page with PopModalAsync, so the page must have been pushed
        // modally.
        this.ToolbarItems.Add(new ToolbarItem
        {
            Text = "Retornar",
            Command = new Command(async () => {
                await ClosePage();
            })
        });

        // Outside student mode the session globals are refreshed from the local temporal store.
        // Only the first record is used, and an empty store leaves every global as it was.
        if (Variables.g_StudentMode == false)
        {
            Glb_AdOrganiCRUD ACitas = new Glb_AdOrganiCRUD();
            var tCitas = ACitas.Get_Temporal();
            if (tCitas.Count() != 0)
            {
                Variables.g_nombre = tCitas.ElementAt(0).NOMBRE;
                Variables.g_condo = tCitas.ElementAt(0).idCondominio;
                Variables.g_idcont = tCitas.ElementAt(0).IDcont;
                Variables.g_alm_registro = tCitas.ElementAt(0).alm_registro;
                Variables.g_tipouser = tCitas.ElementAt(0).IDcont;
                Variables.g_torre = tCitas.ElementAt(0).idTorre;
                Variables.g_piso = tCitas.ElementAt(0).Piso;
                Variables.g_dpto = tCitas.ElementAt(0).Depto;
                Variables.g_email = tCitas.ElementAt(0).Email;
                Variables.g_nombreCondominio = tCitas.ElementAt(0).NombreCondominio;
                Variables.g_nombreTorre = tCitas.ElementAt(0).NombreTorre;
                Variables.g_crr_descripcion = tCitas.ElementAt(0).crr_descripcion;
                Variables.g_crr_codigo = tCitas.ElementAt(0).crr_codigo;
                Variables.g_pns_codigo = tCitas.ElementAt(0).pns_codigo;
                Variables.g_mdl_codigo = tCitas.ElementAt(0).mdl_codigo;
                Variables.g_tipoPerso = tCitas.ElementAt(0).Tperso;
                Variables.g_tipoPerso = tCitas.ElementAt(0).Tperso;
                Variables.g_Dias_Avisos = tCitas.ElementAt(0).CantidadDiasNotificaciones;
                Variables.g_Duracion_Consultas = tCitas.ElementAt(0).DuracionCita;
                Variables.g_Cantidad_Consultas = tCitas.ElementAt(0).CantidadConsultas;
                Variables.g_agd_codigo = tCitas.ElementAt(0).agd_codigo;
            }
        }

        // This is built after the refresh above, so the title shows the reloaded registration
        // number.
        this.Title = "Notas ("+ Variables.g_alm_registro + ")";
        // Dispatching lets the constructor return before the network call. CerrarIndicador runs
        // after CargarNotasParciales completes on every path, including the no-internet alert.
        Dispatcher.Dispatch(async () =>
        {
            await CargarNotasParciales();
            CerrarIndicador();
        });
    }

    private async Task ClosePage()
    {
        await Navigation.PopModalAsync();
    }

    /// <summary>
    /// This is async void, so the caller does not wait for it. It waits a fixed 2000 ms and then
    /// hides the progress HUD.
    /// </summary>
    private async void CerrarIndicador()
    {
        await Task.Delay(2000);
        Controls.UserDialogs.Maui.UserDialogs.Instance.HideHud();
    }

    /// <summary>
    /// Splits the grid width into percentage units: 40 for the subject, 10 for P1 and 11 for each
    /// of the other five, which totals 95. For example, a width of 400 gives a unit of 4, so
    /// Materia gets 160, P1 gets 40 and the rest get 44 each, leaving 20 unassigned. The indexes
    /// rely on the seven columns having been added in the order used in CargarNotasParciales.
    /// </summary>
    private void sfGrid_GridLoaded(object sender, EventArgs e)
    {
        Double width = sfGrid.Width / 100;
        sfGrid.Columns[0].Width = width * 40;
        sfGrid.Columns[1].Width = width * 10;
        sfGrid.Columns[2].Width = width * 11;
        sfGrid.Columns[3].Width = width * 11;
        sfGrid.Columns[4].Width = width * 11;
        sfGrid.Columns[5].Width = width * 11;
        sfGrid.Columns[6].Width = width * 11;

    }
    /// <summary>
    /// Returns 1 on every path, so the result carries no success or failure information.
    /// </summary>
    public async Task<int> CargarNotasParciales()
    {
        Tareas m_task = new Tareas();
        // With no connection, no request is made and only the alert is shown.
        if (m_task.internetActive())
        {
            string url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
            var httpClient = new HttpClient();
            httpClient.BaseAddress = new Uri(url);
            httpClient.DefaultRequestHeaders.Accept.Add(
                         new MediaTypeWithQualityHeaderValue("application/json"));

            // The registration is left-padded with zeros to 10 characters, so "12345" becomes
            // "0000012345". Single quotes are doubled as OData string literals require, and the
            // result is URI-escaped. Rows come back sorted by mdu_codigo ascending.
            string Apiurl = @"vt_alumnos_parcialesOData?$filter=alm_registro eq '" + Uri.EscapeDataString(Variables.g_alm_registro.PadLeft(10, '0').Replace("'", "''")) + "'&$orderby=mdu_codigo asc ";
            HttpResponseMessage response = await httpClient.GetAsync(Apiurl);

            string json = await response.Content.ReadAsStringAsync();

            // Columns and rows are built only for a successful status with a non-empty body. Any
            // other response leaves the grid empty with no message.
            if (response.IsSuccessStatusCode && json != "")
            {
                // Each column's MappingName must match a property of fa_NotasParcialesModulo, or
                // its cells stay blank. The header labels are created through the DataTemplate
                // rather than as header text.
                DataGridTextColumn Materia = new DataGridTextColumn()
                {
                    MappingName = "mat_descripcion",
                    CellTextAlignment = TextAlignment.Start,
                    CellPadding = new Thickness(10, 0, 0, 0),
                    Visible = true,
                    HeaderTemplate = new DataTemplate(() =>
                    {
                        Label materia = new Label { Text = "Materia" ,BackgroundColor = Color.FromHex("555759") ,TextColor= Variables.BackHeaderColumna,FontAttributes = FontAttributes.Bold , HorizontalTextAlignment = TextAlignment.Center ,FontSize=18 ,VerticalTextAlignment = TextAlignment.Center} ;
                        return materia;
                    })
                };

                DataGridTextColumn p1 = new DataGridTextColumn()
                {
                    MappingName = "p1",
                    CellTextAlignment = TextAlignment.Start,
                    CellPadding = new Thickness(0, 0, 0, 0),
                    HeaderPadding = new Thickness(20, 0, 0, 0),
                    Visible = true,
                    HeaderTemplate = new DataTemplate(() =>
                    {
                        Label p1 = new Label { Text = "P1" ,BackgroundColor = Color.FromHex("555759"),TextColor= Variables.BackHeaderColumna,FontAttributes = FontAttributes.Bold , HorizontalTextAlignment = TextAlignment.Start ,FontSize=16 ,VerticalTextAlignment = TextAlignment.Center};
                        return p1;
                    })
                };
                DataGridTextColumn p2 = new DataGridTextColumn()
                {
                    MappingName = "p2",
                    CellTextAlignment = TextAlignment.Start,
                    CellPadding = new Thickness(0, 0, 0, 0),
                    HeaderPadding = new Thickness(20, 0, 0, 0),
                    Visible = true,
                    HeaderTemplate = new DataTemplate(() =>
                    {
                        Label p2 = new Label { Text = "P2",BackgroundColor = Color.FromHex("555759"),TextColor= Variables.BackHeaderColumna,FontAttributes = FontAttributes.Bold , HorizontalTextAlignment = TextAlignment.Start ,FontSize=16 , VerticalTextAlignment = TextAlignment.Center};
                        return p2;
                    })
                };
                DataGridTextColumn tp = new DataGridTextColumn()
                {
                    MappingName = "tp",
                    CellTextAlignment = TextAlignment.Start,
                    Visible = true,
                    CellPadding=  new Thickness(0,0,0,0),
                    HeaderPadding = new Thickness(20, 0, 0, 0),
                    HeaderTemplate = new DataTemplate(() =>
                    {
                        Label tp = new Label { Text = "TP", BackgroundColor = Color.FromHex("555759"), TextColor = Variables.BackHeaderColumna, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center, FontSize = 16, VerticalTextAlignment = TextAlignment.Center };
                        return tp;
                    })
                };
                DataGridTextColumn pf = new DataGridTextColumn()
                {
                    MappingName = "pf",
                    CellTextAlignment = TextAlignment.Center,
                    Visible = true,
                    CellPadding = new Thickness(0, 0, 0, 0),
                    HeaderPadding = new Thickness(20, 0, 0, 0),
                    HeaderTemplate = new DataTemplate(() =>
                    {
                        Label pf = new Label { Text = "PF", BackgroundColor = Color.FromHex("555759"), TextColor = Variables.BackHeaderColumna, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center, FontSize = 16 ,VerticalTextAlignment = TextAlignment.Center};
                        return pf;
                    })
                };
                DataGridTextColumn ef = new DataGridTextColumn()
                {
                    MappingName = "ef",
                    CellTextAlignment = TextAlignment.Center,
                    Visible = true,
                    CellPadding = new Thickness(0, 0, 0, 0),
                    HeaderPadding = new Thickness(20, 0, 0, 0),
                    HeaderTemplate = new DataTemplate(() =>
                    {
                        Label ef = new Label { Text = "EF", BackgroundColor = Color.FromHex("555759"), TextColor = Variables.BackHeaderColumna, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center, FontSize = 16 , VerticalTextAlignment = TextAlignment.Center};
                        return ef;
                    })
                };
                DataGridTextColumn nf = new DataGridTextColumn()
                {
                    MappingName = "nf",
                    CellTextAlignment = TextAlignment.Center,
                    Visible = true,
                    CellPadding = new Thickness(0, 0, 0, 0),
                    HeaderPadding = new Thickness(20, 0, 0, 0),
                    HeaderTemplate = new DataTemplate(() =>
                    {
                        Label nf = new Label { Text = "NF", BackgroundColor = Color.FromHex("555759"), TextColor = Variables.BackHeaderColumna, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center, FontSize = 16 , VerticalTextAlignment = TextAlignment.Center};
                        return nf;
                    })
                };

              

                Materia.CellStyle = (Style)Application.Current.Resources["customStyle9"];
                p1.CellStyle = (Style)Application.Current.Resources["customStyle10"];
                p2.CellStyle = (Style)Application.Current.Resources["customStyle10"];
                tp.CellStyle = (Style)Application.Current.Resources["customStyle10"];
                pf.CellStyle = (Style)Application.Current.Resources["customStyle10"];
                ef.CellStyle = (Style)Application.Current.Resources["customStyle10"];
                nf.CellStyle = (Style)Application.Current.Resources["customStyle10"];

                // The theme is compared by its name. Any value other than "Dark", including an
                // unspecified theme, gets the light cell style.
                var theme = Application.Current.RequestedTheme;
                if (theme.ToString() == "Dark")
                {
                    Materia.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];
                    p1.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];
                    p2.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];
                    tp.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];
                    pf.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];
                    ef.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];
                    nf.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];

                }
                else
                {
                    Materia.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];
                    p1.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];
                    p2.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];
                    tp.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];
                    pf.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];
                    ef.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];
                    nf.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];

                }
                // The order in which columns are added fixes the indexes 0 to 6 that
                // sfGrid_GridLoaded uses for widths.
                sfGrid.Columns.Add(Materia);
                sfGrid.Columns.Add(p1);
                sfGrid.Columns.Add(p2);
                sfGrid.Columns.Add(tp);
                sfGrid.Columns.Add(pf);
                sfGrid.Columns.Add(ef);
                sfGrid.Columns.Add(nf);

                // The payload is a wrapper whose value list holds the rows. The odata.metadata
                // field is kept only so it maps onto Metadata.
                ODataNotasParcialesModulo m_json = JsonConvert.DeserializeObject<ODataNotasParcialesModulo>(json);
                int l_cant = m_json.value.Count();
                ObservableCollection<fa_NotasParcialesModulo> m_fa_NotasParcialesModulo = new ObservableCollection<fa_NotasParcialesModulo>();
                for (int i = 0; i < l_cant; i++)
                {
                    // Each row copies the five partial marks, and nf is recomputed as their sum,
                    // so any nf sent by the server is ignored. For example, p1=10, p2=12, tp=8,
                    // pf=5 and ef=30 give nf=65.
                    m_fa_NotasParcialesModulo.Add(new fa_NotasParcialesModulo
                    {
                        mat_descripcion = m_json.value[i].mat_descripcion,
                        p1 = m_json.value[i].p1,
                        p2 = m_json.value[i].p2,
                        tp = m_json.value[i].tp,
                        pf = m_json.value[i].pf,
                        ef = m_json.value[i].ef,
                        nf = m_json.value[i].p1 + m_json.value[i].p2 + m_json.value[i].tp + m_json.value[i].pf + m_json.value[i].ef
                    });
                }
                // Auto-generation is off, so only the seven columns added above appear and not one
                // column per property of the row class. A ColumnWidthMode of None keeps the grid
                // from overriding the widths set in sfGrid_GridLoaded.
                sfGrid.AutoGenerateColumnsMode = Syncfusion.Maui.DataGrid.AutoGenerateColumnsMode.None;
                sfGrid.ItemsSource = m_fa_NotasParcialesModulo;
                sfGrid.ColumnWidthMode = ColumnWidthMode.None;
                // The width handler is attached after the source is bound, so it runs when the
                // grid raises DataGridLoaded.
                sfGrid.DataGridLoaded += sfGrid_GridLoaded;
            }
        }
        else
        {
            await DisplayAlert("Sistema", "No tiene conexión a Internet. Intente mas tarde", "Ok");
        }
        return 1;
    }
    /// <summary>
    /// This is the envelope of the OData JSON response. The rows are in value, which JsonConvert
    /// fills by matching property names.
    /// </summary>
    public class ODataNotasParcialesModulo
    {
        [Newtonsoft.Json.JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<fa_NotasParcialesModulo> value { get; set; }
    }

    /// <summary>
    /// Each instance is one subject row, used both for deserializing and as the grid item. The grid
    /// shows only mat_descripcion and the six mark fields, and the remaining fields are carried
    /// along unused by the page.
    /// </summary>
    public class fa_NotasParcialesModulo
    {
        public string sem_codigo { get; set; }
        public string mdu_codigo { get; set; }
        public string alm_registro { get; set; }
        public string alm_nombre { get; set; }
        public string mat_codigo { get; set; }
        public string mat_descripcion { get; set; }
        public string grp_grupo { get; set; }
        /// <summary>
        /// The marks are integers, so nf is an integer sum.
        /// </summary>
        public int p1 { get; set; }
        public int p2 { get; set; }
        public int tp { get; set; }
        public int pf { get; set; }
        public int ef { get; set; }
        public int nf { get; set; }

    }

}
