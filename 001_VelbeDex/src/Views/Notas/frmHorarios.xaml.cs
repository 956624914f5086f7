/*
 * Shows a student's subjects, groups, schedules, classrooms and teachers in a Syncfusion data
 * grid, loaded from an OData endpoint. When not in student mode, the constructor first fills the
 * global Variables from the first stored Temporal row, because the query and the title depend on
 * g_alm_registro. It then starts CargarMateriaAula without awaiting it and shows the usage hint.
 * That method binds the rows to sfGrid and hooks the column-width handler. Tapping a row opens its
 * linkwp link.
 */
using VelbeDex.Datos.Tablas;
using Newtonsoft.Json;
using Syncfusion.Maui.DataGrid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace VelbeDex.Views.Notas;

public partial class frmHorarios : ContentPage
{
    /// <summary>
    /// One grid row; property names match both the JSON fields returned by the endpoint and the
    /// grid's MappingName values.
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
    /// OData response envelope: the rows arrive under "value", and JsonProperty is needed because
    /// "odata.metadata" is not a valid C# identifier.
    /// </summary>
    public class ODataMateriaAula
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<fa_MateriaAula> value { get; set; }
    }

    public frmHorarios()
    {
        InitializeComponent();
        // The toolbar item is the page's way back; it pops this page from the modal stack.
        ToolbarItems.Add(new ToolbarItem
        {
            Text = "Retornar",
            Command = new Command(async () => await ClosePage())
        });
        // If the Temporal table is empty, the globals keep whatever values they already had.
        if (!Variables.g_StudentMode)
        {
            //Consulta datos de variables globales
            Glb_AdOrganiCRUD pTemporal = new Glb_AdOrganiCRUD();
            IEnumerable<Temporal>
            cTemporal = pTemporal.Get_Temporal();
            if (cTemporal.Count() != 0)
            {
                Variables.g_nombre = cTemporal.ElementAt(0).NOMBRE;
                Variables.g_condo = cTemporal.ElementAt(0).idCondominio;
                Variables.g_idcont = cTemporal.ElementAt(0).IDcont;
                Variables.g_alm_registro = cTemporal.ElementAt(0).alm_registro;
                Variables.g_tipouser = cTemporal.ElementAt(0).IDcont;
                Variables.g_torre = cTemporal.ElementAt(0).idTorre;
                Variables.g_piso = cTemporal.ElementAt(0).Piso;
                Variables.g_dpto = cTemporal.ElementAt(0).Depto;
                Variables.g_email = cTemporal.ElementAt(0).Email;
                Variables.g_nombreCondominio = cTemporal.ElementAt(0).NombreCondominio;
                Variables.g_nombreTorre = cTemporal.ElementAt(0).NombreTorre;
                Variables.g_crr_descripcion = cTemporal.ElementAt(0).crr_descripcion;
                Variables.g_crr_codigo = cTemporal.ElementAt(0).crr_codigo;
                Variables.g_pns_codigo = cTemporal.ElementAt(0).pns_codigo;
                Variables.g_mdl_codigo = cTemporal.ElementAt(0).mdl_codigo;
                Variables.g_tipoPerso = cTemporal.ElementAt(0).Tperso;
                Variables.g_tipoPerso = cTemporal.ElementAt(0).Tperso;
                Variables.g_Dias_Avisos = cTemporal.ElementAt(0).CantidadDiasNotificaciones;
                Variables.g_Duracion_Consultas = cTemporal.ElementAt(0).DuracionCita;
                Variables.g_Cantidad_Consultas = cTemporal.ElementAt(0).CantidadConsultas;
                Variables.g_agd_codigo = cTemporal.ElementAt(0).agd_codigo;
            }
        }
        // Concatenating a null registration yields "Horarios ()" rather than throwing.
        Title = "Horarios (" + Variables.g_alm_registro + ")";
        // The task is discarded, so the hint alert can appear before the data arrives, and
        // exceptions from the request or parsing are not observed here.
        _ = CargarMateriaAula();

        MostrarMensaje();
    }

    async void CerrarIndicador()
    {
        // The 200 ms wait happens before the progress HUD of UserDialogs is hidden.
        await Task.Delay(200);
        Controls.UserDialogs.Maui.UserDialogs.Instance.HideHud();
    }

    private async Task ClosePage()
    {
        // Requires this page to have been pushed with PushModalAsync; otherwise there is no modal
        // page to pop.
        await Navigation.PopModalAsync();
    }

    async void MostrarMensaje()
    {
        await DisplayAlert("Welnerix", "1)Desliza hacia la izquierda para ver más columnas (Datos del docente, Fechas de inicio)" +
            " \n2) Presiona en la fila en la que se vea el enlace para ir a tu grupo de WhatsApp", "Ok");
    }
    private void sfGrid_GridLoaded(object sender, EventArgs e)
    {
        // Widths are percentages of the grid width and add up to 112%, so the last columns extend
        // past the screen and need horizontal swiping. For example, a width of 400 gives 4 per
        // percent, so column 1 is 120 and column 5 is 120. Indexes 0–5 must exist in
        // sfGrid.Columns when this runs.
        double percentage = this.sfGrid.Width / 100;
        this.sfGrid.Columns[0].Width = percentage * 7;
        this.sfGrid.Columns[1].Width = percentage * 30;
        this.sfGrid.Columns[2].Width = percentage * 10;
        this.sfGrid.Columns[3].Width = percentage * 20;
        this.sfGrid.Columns[4].Width = percentage * 15;
        this.sfGrid.Columns[5].Width = percentage * 30;
    }

    public async Task<int> CargarMateriaAula()
    {

        //consultar ODATA
        string URI = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
        System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
        client.BaseAddress = new Uri(URI);
        client.DefaultRequestHeaders.Accept.Add(
             new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
        // The registration is left-padded to ten characters, so "12345" becomes "0000012345".
        // Single quotes are doubled to escape them inside the OData string literal, and the result
        // is then URL-escaped. A null g_alm_registro throws here.
        string alm_registro = Uri.EscapeDataString(Variables.g_alm_registro.PadLeft(10, '0').Replace("'", "''"));
        // Filters rows to this student and sorts them by mdu_codigo, so the grid order follows
        // that code.
        string rutaOdata = "vt_alumnos_materias_docentesOData?$filter=alm_registro eq '" + alm_registro + "'"
            + "&$orderby=mdu_codigo asc";
        System.Net.Http.HttpResponseMessage responseOdata = await client.GetAsync(rutaOdata);
        string mensaOdata = await responseOdata.Content.ReadAsStringAsync();
        // On an error status or an empty body, the grid is left as it was and the method still
        // returns 1.
        if (responseOdata.IsSuccessStatusCode && mensaOdata != "")
        {
            // create text column.
            DataGridTextColumn MateriaDUColumn = new DataGridTextColumn();
            MateriaDUColumn.MappingName = "mdu_codigo";
            MateriaDUColumn.CellTextAlignment = Microsoft.Maui.TextAlignment.Start;

            MateriaDUColumn.Visible = true;
            DataGridTextColumn DatosColumn1 = new DataGridTextColumn();
            DatosColumn1.MappingName = "mat_descripcion";
            DatosColumn1.CellTextAlignment = Microsoft.Maui.TextAlignment.Start;
            DatosColumn1.Visible = true;

            DataGridTextColumn DatosColumn2 = new DataGridTextColumn();
            DatosColumn2.MappingName = "grp_grupo";
            DatosColumn2.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            DatosColumn2.Visible = true;

            DataGridTextColumn DatosColumn3 = new DataGridTextColumn();
            DatosColumn3.MappingName = "tur_horario";
            DatosColumn3.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            DatosColumn3.Visible = true;

            DataGridTextColumn DatosColumn4 = new DataGridTextColumn();
            DatosColumn4.MappingName = "aul_codigo";
            DatosColumn4.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            DatosColumn4.Visible = true;

            DataGridTextColumn DatosColumn5 = new DataGridTextColumn();
            DatosColumn5.MappingName = "docente";
            DatosColumn5.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            DatosColumn5.Visible = true;


            DataGridTextColumn DatosColumn6 = new DataGridTextColumn();
            DatosColumn6.MappingName = "linkwp";
            DatosColumn6.CellTextAlignment = Microsoft.Maui.TextAlignment.Center;
            DatosColumn6.Visible = true;
            DatosColumn6.Width = 40;
            // The body must contain a "value" array, because its Count is read directly.
            ODataMateriaAula alumnoMateria = JsonConvert.DeserializeObject<ODataMateriaAula>(mensaOdata);
            int can = alumnoMateria.value.Count();
            var observable = new ObservableCollection<fa_MateriaAula>();
            for (int i = 0; i < can; i++)
            {
                // Only the displayed fields are copied; sem_codigo, alm_registro and mat_codigo
                // stay null in the bound rows.
                observable.Add(new fa_MateriaAula()
                {

                    mdu_codigo = alumnoMateria.value[i].mdu_codigo,
                    mat_descripcion = alumnoMateria.value[i].mat_descripcion,
                    grp_grupo = alumnoMateria.value[i].grp_grupo,
                    tur_horario = alumnoMateria.value[i].tur_horario,
                    aul_codigo = alumnoMateria.value[i].aul_codigo,
                    docente = alumnoMateria.value[i].docente,
                    linkwp = alumnoMateria.value[i].linkwp,
                    mdu_fchInicio = alumnoMateria.value[i].mdu_fchInicio
                });
            }
            
            // Turning off auto-generation keeps the grid from adding a column for every
            // fa_MateriaAula property.
            sfGrid.AutoGenerateColumnsMode = Syncfusion.Maui.DataGrid.AutoGenerateColumnsMode.None;
            sfGrid.ItemsSource = observable;
            // The width handler is attached only after a successful load, and it runs when the
            // grid raises DataGridLoaded.
            sfGrid.DataGridLoaded += sfGrid_GridLoaded;
        }
        // Every path that does not throw returns 1, so the value does not signal whether rows were
        // loaded.
        return 1;
    }

    private async void sfGrid_GridTapped(object sender, Syncfusion.Maui.DataGrid.DataGridCellTappedEventArgs e)
    {
        // RowData is assumed to be one of the bound fa_MateriaAula rows; the cast throws if it is
        // not.
        var link = (fa_MateriaAula)e.RowData;

        if (!string.IsNullOrWhiteSpace(link.linkwp))
        {
            try
            {
                // The link is trimmed before launching, so stray whitespace from the server does
                // not break the URI.
                await Microsoft.Maui.ApplicationModel.Launcher.Default.OpenAsync(link.linkwp.Trim());
            }
            catch (Exception ex)
            {
                // Alerts go through the application's MainPage rather than this page, and the
                // message includes the launcher's exception text.
                await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Error", "No se pudo abrir el enlace: " + ex.Message, "Ok");
            }
        }
        else
        {
            // An empty or whitespace-only linkwp is reported as a group link that has not been
            // created yet.
            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Welnerix", "El enlace al grupo de WP no ha sido creado todavía", "Ok");
        }
    }
}
