/*
 * Shows a student's grade history in a Syncfusion data grid on a MAUI page. The constructor adds a
 * back toolbar item and, outside student mode, copies the first row of a locally stored Temporal
 * table into the shared Variables fields, including the registration number used for the query. It
 * then runs CargarHistorialAlfabetico on a worker task and blocks until it finishes. That method
 * fetches the rows from an OData view, builds the two columns, binds the data and adds an average
 * row. Column widths are set when the grid reports it has loaded, and the dialog HUD is hidden two
 * seconds after construction.
 */
using System.Collections.ObjectModel;
using System.Net.Http.Headers;
using VelbeDex.Datos.Tablas;
using Syncfusion.Maui.DataGrid;
using Newtonsoft.Json;
using Syncfusion.Maui.Data;
using Controls.UserDialogs.Maui;

namespace VelbeDex.Views.Notas
{
    public partial class frmNotas
    {

        /// <summary>
        /// One grade record; Newtonsoft maps JSON fields to these properties by name, and only
        /// mat_descripcion and not_nota are bound to visible columns.
        /// </summary>
        public class fa_NotasModulo
        {
            public int gestion { get; set; }
            public string mat_codigo { get; set; }
            public string mat_descripcion { get; set; }
            public string mdu_codigo { get; set; }
            public string alm_registro { get; set; }
            public int not_nota { get; set; }
            public string sem_codigo { get; set; }
        }
        /// <summary>
        /// Envelope of the OData reply: the dotted metadata key needs JsonProperty to map, and the
        /// rows arrive in value.
        /// </summary>
        public class ODataNotasModulo
        {
            [JsonProperty("odata.metadata")]
            public string Metadata { get; set; }
            public List<fa_NotasModulo> value { get; set; }
        }

        public frmNotas()
        {
            InitializeComponent();
            this.ToolbarItems.Add(new ToolbarItem
            {
                Text = "Retornar",
                
                Command = new Command(async () => await ClosePage())

            });
            // In student mode the Temporal table is not read and the Variables fields keep
            // whatever values they already hold.
            if (!Variables.g_StudentMode)
            { 
            Glb_AdOrganiCRUD glb_AdOrganiCRUD = new Glb_AdOrganiCRUD();
            IEnumerable<Temporal> iEnumerable = glb_AdOrganiCRUD.Get_Temporal();
            // Only the first stored row is used; an empty table leaves every global unchanged.
            if (iEnumerable.Count() != 0)
            {
                Variables.g_nombre = iEnumerable.ElementAt(0).NOMBRE;
                Variables.g_condo = iEnumerable.ElementAt(0).idCondominio;
                Variables.g_idcont = iEnumerable.ElementAt(0).IDcont;
                Variables.g_alm_registro = iEnumerable.ElementAt(0).alm_registro;
                // g_tipouser receives the same IDcont value as g_idcont.
                Variables.g_tipouser = iEnumerable.ElementAt(0).IDcont;
                Variables.g_torre = iEnumerable.ElementAt(0).idTorre;
                Variables.g_piso = iEnumerable.ElementAt(0).Piso;
                Variables.g_dpto = iEnumerable.ElementAt(0).Depto;
                Variables.g_email = iEnumerable.ElementAt(0).Email;
                Variables.g_nombreCondominio = iEnumerable.ElementAt(0).NombreCondominio;
                Variables.g_nombreTorre = iEnumerable.ElementAt(0).NombreTorre;
                Variables.g_crr_descripcion = iEnumerable.ElementAt(0).crr_descripcion;
                Variables.g_crr_codigo = iEnumerable.ElementAt(0).crr_codigo;
                Variables.g_pns_codigo = iEnumerable.ElementAt(0).pns_codigo;
                Variables.g_mdl_codigo = iEnumerable.ElementAt(0).mdl_codigo;
                Variables.g_tipoPerso = iEnumerable.ElementAt(0).Tperso;

                Variables.g_Dias_Avisos = iEnumerable.ElementAt(0).CantidadDiasNotificaciones;
                Variables.g_Duracion_Consultas = iEnumerable.ElementAt(0).DuracionCita;
                Variables.g_Cantidad_Consultas = iEnumerable.ElementAt(0).CantidadConsultas;
                Variables.g_agd_codigo = iEnumerable.ElementAt(0).agd_codigo;
            }
            }

            this.Title = "Notas (" + Variables.g_alm_registro + ")";

            // Task.Run with an async lambda returns the inner Task<int>, so Wait blocks the
            // constructor until the request, parsing and grid setup have all finished; the 0 or 1
            // result is ignored.
            Task<int> taskCargaNotas = Task.Run(() =>
            {
                
                return CargarHistorialAlfabetico();
            }
            );
            taskCargaNotas.Wait();
            this.Title = "Notas (" + Variables.g_alm_registro + ")";
            CerrarIndicador();
        }

        /// <summary>
        /// async void, so the constructor does not wait for it; the HUD is hidden after a fixed
        /// 2000 ms whether or not loading succeeded.
        /// </summary>
        private async void CerrarIndicador()
        {
            await Task.Delay(2000);
            UserDialogs.Instance.HideHud();
        
        }
        /// <summary>
        /// Splits the grid width 70/30 by index, so it depends on Materia and Nota being added in
        /// that order; for example, a width of 400 gives 4 per unit, 280 for Materia and 120 for
        /// Nota.
        /// </summary>
        private void sfGrid_GridLoaded(object sender, EventArgs e)
        {
            
            double anchoPantalla = this.sfGrid.Width;
            double widthDinamico= anchoPantalla / 100;
            this.sfGrid.Columns[0].Width = widthDinamico*70;
            this.sfGrid.Columns[1].Width = widthDinamico * 30;


        }


        

        /// <summary>
        /// Uses PopModalAsync, so it only works if this page was pushed modally.
        /// </summary>
        async private Task ClosePage()
        {

            await Navigation.PopModalAsync();


        }
        /// <summary>
        /// Returns 0 on a network exception, a timeout or a non-success status, and leaves the grid
        /// untouched in those cases. Otherwise it returns 1, even when the body is empty and
        /// nothing is built.
        /// </summary>
        async public Task<int> CargarHistorialAlfabetico()
        {


            string strUrl = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(strUrl);
            client.DefaultRequestHeaders.Accept.Add(
            new MediaTypeWithQualityHeaderValue("application/json"));
            // The registration is left-padded with zeros to ten characters, so "12345" becomes
            // "0000012345". Single quotes are doubled as OData string literals require, and the
            // result is URL-escaped. Rows are sorted by subject name, then by grade.
            string url = "vt_alumnos_historialOData?$filter=alm_registro eq '" + Uri.EscapeDataString(Variables.g_alm_registro.PadLeft(10, '0').Replace("'", "''")) + "'&$orderby=mat_descripcion asc, not_nota asc";
            HttpResponseMessage response;
            try
            {
                response = await client.GetAsync(url);
            }
            catch (HttpRequestException)
            {
                return 0;
            }
            catch (TaskCanceledException)
            {
                return 0;
            }
            if (!response.IsSuccessStatusCode)
            {
                return 0;
            }
            // Reads the body by blocking on Result rather than awaiting it.
            string jsonObjeto = response.Content.ReadAsStringAsync().Result;
            if (jsonObjeto != "")
            {
                // Columns are created only for a non-empty body; both headers use identical label
                // styling.
                DataGridTextColumn dataGridTextColumnMateria = new DataGridTextColumn()
                {
                    MappingName = "mat_descripcion",
                    CellTextAlignment = Microsoft.Maui.TextAlignment.Start,
                    Visible = true,
                    HeaderTemplate = new DataTemplate(() => new Label
                    {
                        Text = "Materia",
                        BackgroundColor = Color.FromHex("555759"),
                        TextColor = Variables.BackHeaderColumna,
                        FontAttributes = FontAttributes.Bold,
                        HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                        FontSize = 18,
                        VerticalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                    }),
                };

                DataGridTextColumn dataGridTextColumnNota = new DataGridTextColumn()
                {
                    MappingName = "not_nota",
                    CellTextAlignment = Microsoft.Maui.TextAlignment.Center,
                    Visible = true,
                    HeaderTemplate = new DataTemplate(() => new Label
                    {
                        Text = "Nota",
                        BackgroundColor = Color.FromHex("555759"),
                        TextColor = Variables.BackHeaderColumna,
                        FontAttributes = FontAttributes.Bold,
                        HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                        FontSize = 18,
                        VerticalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                    }),
                };

                // Compares the enum name as text; any theme other than Dark, including
                // Unspecified, gets the light cell style.
                var theme = Application.Current.RequestedTheme;
                if (theme.ToString() == "Dark")
                {
                    dataGridTextColumnMateria.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];

                    dataGridTextColumnNota.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];
                }
                else
                {
                    dataGridTextColumnMateria.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];
                    dataGridTextColumnNota.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];

                }



                // The add order fixes the indexes that sfGrid_GridLoaded relies on: Materia at 0
                // and Nota at 1.
                sfGrid.Columns.Add(dataGridTextColumnMateria);
                sfGrid.Columns.Add(dataGridTextColumnNota);



                // Each deserialized row is copied field by field into a new object in an
                // ObservableCollection, which becomes the grid's source.
                ODataNotasModulo oDataNotasModulo = JsonConvert.DeserializeObject<ODataNotasModulo>(jsonObjeto);

                int vtl = oDataNotasModulo.value.Count();
                ObservableCollection<fa_NotasModulo> notas = new ObservableCollection<fa_NotasModulo>();
                for (int l = 0; l < vtl; l++)
                {
                    notas.Add(
                        new fa_NotasModulo()
                        {
                            gestion = oDataNotasModulo.value[l].gestion,
                            alm_registro = oDataNotasModulo.value[l].alm_registro,
                            mat_codigo = oDataNotasModulo.value[l].mat_codigo,
                            mat_descripcion = oDataNotasModulo.value[l].mat_descripcion,
                            mdu_codigo = oDataNotasModulo.value[l].mdu_codigo,
                            not_nota = oDataNotasModulo.value[l].not_nota,
                            sem_codigo = oDataNotasModulo.value[l].sem_codigo

                           
                        }
                    );
                }
                // Turning off auto-generation keeps the grid to the two columns added above
                // instead of one column per property.
                sfGrid.AutoGenerateColumnsMode = AutoGenerateColumnsMode.None;
                sfGrid.ItemsSource = notas;
                // Widths can only be computed once the grid has a real Width, so sizing is
                // deferred to the DataGridLoaded event.
                sfGrid.DataGridLoaded += sfGrid_GridLoaded;


                // The {Nota} placeholder in Title refers to the summary column named Nota, which
                // averages not_nota as a double. For example, grades 60, 70 and 80 show 70 in the
                // bottom row.
                DataGridTableSummaryRow summaryRow1 = new DataGridTableSummaryRow();
                summaryRow1.Title = "Promedio General:{Nota} ";
                summaryRow1.ShowSummaryInRow = true;
                summaryRow1.Position = SummaryRowPosition.Bottom;
                summaryRow1.SummaryColumns.Add(new DataGridSummaryColumn() { Name = "Nota", MappingName = "not_nota", Format = "{Average}", SummaryType = SummaryType.DoubleAggregate });
                sfGrid.TableSummaryRows.Add(summaryRow1);







            }


            return 1;
        }
    }
}
