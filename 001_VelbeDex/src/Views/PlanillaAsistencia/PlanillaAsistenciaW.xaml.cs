/*
 * Lists the groups a teacher teaches and opens a group's WhatsApp link when it is tapped. The
 * constructor starts loading without awaiting it, so the list fills in later, and load or launch
 * errors are shown in alerts instead of being thrown.
 */
#nullable disable
using System.Net.Http.Headers;
using Newtonsoft.Json;
using VelbeDex.Datos.Tablas;

namespace VelbeDex.Views.PlanillaAsistencia;

/// <summary>
/// The WhatsApp groups of the teacher's classes: tapping one opens its link.
/// </summary>
public partial class PlanillaAsistenciaW : ContentPage
{
    public PlanillaAsistenciaW()
    {
        InitializeComponent();
        // The Retornar button pops the modal stack, which closes this page when it was shown
        // modally.
        ToolbarItems.Add(new ToolbarItem
        {
            Text = "Retornar",
            Command = new Command(async () => await Navigation.PopModalAsync())
        });
        CargarGrupos();
    }

    private async void CargarGrupos()
    {
        try
        {
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/");
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The teacher id is padded to ten digits, so 42 becomes "0000000042" to match the
            // agd_docente text, and rows come newest semester first.
            string json = await client.GetStringAsync("vt_alumnos_materias_docentesOData?$filter=agd_docente eq '"
                + String.Format($"{Variables.g_idcont:D10}") + "'&$orderby=sem_codigo desc, mat_descripcion asc");
            // The view has a row per student: one row per group is kept.
            List<dt_alumnos_materias_docentes> grupos = JsonConvert.DeserializeObject<Encuestas.frmMisEncuestasEstudiantes.ODataAlumnosMateriasDocentes>(json).value
                .GroupBy(g => new { g.sem_codigo, g.mat_codigo, g.grp_grupo })
                .Select(g => g.First())
                .ToList();
            lvGrupos.ItemsSource = grupos;
            // An empty result still sets ItemsSource, so the list stays empty and only the message
            // changes.
            lblEstado.Text = grupos.Count == 0 ? "No tiene grupos asignados" : "Toque un grupo para abrir su enlace";
        }
        catch (Exception ex)
        {
            await DisplayAlert("Welnerix", "No se pudieron cargar sus grupos: " + ex.Message, "Ok");
        }
    }

    private async void lvGrupos_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        // Taps on items of any other type are ignored.
        if (e.Item is not dt_alumnos_materias_docentes grupo)
            return;
        // A blank or whitespace-only link is reported instead of being passed to Launcher.
        if (string.IsNullOrWhiteSpace(grupo.linkwp))
        {
            await DisplayAlert("Welnerix", "El enlace al grupo de WP no ha sido creado todavía", "Ok");
            return;
        }
        try
        {
            // Trim strips surrounding spaces from the stored link before it is opened.
            await Launcher.Default.OpenAsync(grupo.linkwp.Trim());
        }
        catch (Exception ex)
        {
            await DisplayAlert("Error", "No se pudo abrir el enlace: " + ex.Message, "Ok");
        }
    }
}
