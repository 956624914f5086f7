/*
 * Loads and shows the documents still missing for the current registration number, and closes the
 * page when there are none. The constructor adds a return button. Outside student mode it copies
 * the first stored Temporal row into the static Variables. It then sets the title and starts the
 * load without waiting for it. The load queries an OData endpoint filtered by the zero-padded
 * registration and keeps the parsed reply in a static field. It fills the grid with
 * description-only rows under one column that the code defines itself.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Syncfusion.Maui.DataGrid;
using System.Net.Http.Headers;
using System.Net.Http;
using VelbeDex.Datos.Tablas;

namespace VelbeDex.Views.Documentos;

public partial class frm_DocumentosFaltantes : ContentPage
{  
    public class Student
    {
        public string Name { get; set; }
        public int Age { get; set; }
    }
    /// <summary>
    /// Static, so every instance of the page shares it; each load overwrites it with the latest
    /// parsed reply.
    /// </summary>
    public static ODataHD documentosFaltantes;
    /// <summary>
    /// Matches the OData JSON envelope, a metadata string plus the result rows in an array named
    /// value.
    /// </summary>
    public class ODataHD
    {
        /// <summary>
        /// The attribute is needed because the JSON key contains a dot, which a C# property name
        /// cannot.
        /// </summary>
        [JsonProperty(PropertyName = "odata.metadata")]
        public string Metadata { get; set; }
        public List<tbl_DocumentosFaltantes> value { get; set; }
    }
    public frm_DocumentosFaltantes()
    {
        // Must run before the load below, which touches sfGrid.
        InitializeComponent();

        ToolbarItems.Add(new ToolbarItem
        {
            Text = "Retornar",
            Command = new Command(async () => await ClosePage())
        });

        // In student mode the session globals are left exactly as they were set elsewhere.
        if (!Variables.g_StudentMode)
        {
            Glb_AdOrganiCRUD objinston = new Glb_AdOrganiCRUD();
            IEnumerable<Temporal> g2 = objinston.Get_Temporal();

            int n = g2.Count();
            // With no stored row, every global keeps its previous value, including the
            // registration used for the title and the query.
            if (n != 0)
            {
                Variables.g_nombre = g2.ElementAt(0).NOMBRE;
                Variables.g_condo = g2.ElementAt(0).idCondominio;
                Variables.g_idcont = g2.ElementAt(0).IDcont;
                Variables.g_alm_registro = g2.ElementAt(0).alm_registro;
                Variables.g_tipouser = g2.ElementAt(0).IDcont;
                Variables.g_torre = g2.ElementAt(0).idTorre;
                Variables.g_piso = g2.ElementAt(0).Piso;
                Variables.g_dpto = g2.ElementAt(0).Depto;
                Variables.g_email = g2.ElementAt(0).Email;
                Variables.g_nombreCondominio = g2.ElementAt(0).NombreCondominio;
                Variables.g_nombreTorre = g2.ElementAt(0).NombreTorre;
                Variables.g_crr_descripcion = g2.ElementAt(0).crr_descripcion;
                Variables.g_crr_codigo = g2.ElementAt(0).crr_codigo;
                Variables.g_pns_codigo = g2.ElementAt(0).pns_codigo;
                Variables.g_mdl_codigo = g2.ElementAt(0).mdl_codigo;
                Variables.g_tipoPerso = g2.ElementAt(0).Tperso;
                Variables.g_tipoPerso = g2.ElementAt(0).Tperso;
                Variables.g_Dias_Avisos = g2.ElementAt(0).CantidadDiasNotificaciones;
                Variables.g_Duracion_Consultas = g2.ElementAt(0).DuracionCita;
                Variables.g_Cantidad_Consultas = g2.ElementAt(0).CantidadConsultas;
                Variables.g_agd_codigo = g2.ElementAt(0).agd_codigo;
            }
        }

        // Shows the registration unpadded, for example "Doc. Pendientes (1234)", while the query
        // pads it.
        Title = "Doc. Pendientes (" + Variables.g_alm_registro + ")";
        // The called method is async void, so the constructor returns at its first await and the
        // page appears before the request finishes.
        _frmDocumentosPendientes();
    }
    private async Task ClosePage()
    {
        await Navigation.PopModalAsync();
    }
    /// <summary>
    /// Awaits the load, then closes the page with a notice when the count is 0. A count of 0 also
    /// results from an empty reply; a caught error shows its own message instead.
    /// </summary>
    private async void _frmDocumentosPendientes()
    {
        int resultado = await CargarDocumentosFaltantes();

        // An error returns -1, not 0, so after the error alert the page stays open with an empty
        // grid.
        if (resultado == 0)
        {
            await DisplayAlert("Welnerix", "No tiene Documentos Pendientes", "Ok");
            await Navigation.PopModalAsync();
        }
    }

    private void sfGrid_GridLoaded(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Returns the number of missing documents received, 0 when the reply has no "value", or -1
    /// after showing the error when the request or parsing fails.
    /// </summary>
    public async Task<int> CargarDocumentosFaltantes()
    {
        // Stays 0 when the reply has no value array, so no rows are built and the caller closes
        // the page.
        int CantidadServerHD = 0;


        // The trailing slash makes the relative query below resolve under oData/ instead of
        // replacing its last segment.
        string url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
        HttpClient client = new HttpClient();
        client.BaseAddress = new Uri(url);
        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        // Pads to 10 characters, doubles single quotes for the OData string literal, then
        // URL-escapes, so "1234" filters on '0000001234'; this runs outside the try, so a null
        // registration throws to the caller.
        string url1 = @"vt_documentos_faltantesOData?$filter=alm_registro eq '" + Uri.EscapeDataString(Variables.g_alm_registro.PadLeft(10, '0').Replace("'", "''")) + "'";

        try
        {
            // The body is parsed whatever the status code; an error body without value counts as 0
            // documents.
            HttpResponseMessage response = await client.GetAsync(url1);
            documentosFaltantes = JsonConvert.DeserializeObject<ODataHD>(response.Content.ReadAsStringAsync().Result);
            if (documentosFaltantes.value != null)
            {
                CantidadServerHD = documentosFaltantes.value.Count();
            }


            // Only the description is copied; the other fields are set to empty strings because
            // the grid shows just that column.
            var Documentos = new ObservableCollection<tbl_DocumentosFaltantes>();
            for (int i = 0; i < CantidadServerHD; i++)
            {
                Documentos.Add(new tbl_DocumentosFaltantes()
                {
                    agd_codigo = "",
                    agd_docnro = "",
                    alm_registro = "",
                    nombre = "",
                    doc_descripcion = documentosFaltantes.value[i].doc_descripcion,
                });
            }
            // With generation off, only the columns added by code appear.
            sfGrid.AutoGenerateColumnsMode = AutoGenerateColumnsMode.None;
            sfGrid.ItemsSource = Documentos;


            DataGridTextColumn dataGridTextColumn = new DataGridTextColumn()
            {
                MappingName = "doc_descripcion",
                CellTextAlignment = Microsoft.Maui.TextAlignment.Start,
                Visible = true,
                HeaderTemplate = new DataTemplate(() =>
                {
                    Label label = new Label
                    {
                        Text = "Documentos Faltantes",
                        BackgroundColor = Color.FromHex("555759"),
                        TextColor = Variables.BackHeaderColumna,
                        FontAttributes = FontAttributes.Bold,
                        HorizontalTextAlignment = TextAlignment.Center,
                        FontSize = 18,
                        VerticalTextAlignment = TextAlignment.Center,
                    };
                    
                    return label;
                })
            };
            // Each call adds one more column and one more handler subscription to the same grid.
            sfGrid.Columns.Add(dataGridTextColumn);
            sfGrid.AutoGeneratingColumn += GridAutoGeneratingColumnsDocumentosFaltantes;
            
        }
        catch (Exception ex)
        {
            // Returns -1 so the caller can tell a failure from an empty result.
            await DisplayAlert("Welnerix", "Error al cargar los documentos: " + ex.Message, "Ok");
            return -1;
        }
        return CantidadServerHD;
    }

    /// <summary>
    /// Hides the bookkeeping columns and relabels the description for any column the grid generates
    /// itself; the hand-built column above does not pass through it.
    /// </summary>
    private void GridAutoGeneratingColumnsDocumentosFaltantes(object sender, DataGridAutoGeneratingColumnEventArgs e)
    {
        if (e.Column.MappingName == "agd_codigo")
            e.Column.Visible = false;
        if (e.Column.MappingName == "agd_docnro")
            e.Column.Visible = false;
        if (e.Column.MappingName == "alm_registro")
            e.Column.Visible = false;
        if (e.Column.MappingName == "nombre")
            e.Column.Visible = false;
        
        if (e.Column.MappingName == "doc_descripcion")
        {
            e.Column.Visible = false;
            e.Column.CellTextAlignment = Microsoft.Maui.TextAlignment.Start;
            e.Column.HeaderText = "Documentos Pendientes";
        }
        
    }
}
