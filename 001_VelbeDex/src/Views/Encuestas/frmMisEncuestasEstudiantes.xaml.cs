using VelbeDex.Datos.Tablas;
using Syncfusion.Maui.DataGrid;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using Controls.UserDialogs.Maui;

namespace VelbeDex.Views.Encuestas;

/// <summary>
/// Evaluación al Docente: the student's subjects with their teachers, less the teachers the student
/// has already evaluated in that semester. A double tap opens frmEvaluacionAlDocenteV2 with the
/// student's registration as evaluator.
/// </summary>
public partial class frmMisEncuestasEstudiantes : ContentPage
{
	public frmMisEncuestasEstudiantes()
	{
		InitializeComponent();
		CargaPrincipalEncuestas();
		// frmEvaluacionAlDocenteV2 sends this message once an evaluation is saved; the list is
		// read again, so the evaluated teacher leaves it.
		WeakReferenceMessenger.Default.Register<App, string>(this, "CargarPrincipalEncuestasMess0", (r, sender) =>
		{
			CargaPrincipalEncuestas();
		});
	}

	private async void CargaPrincipalEncuestas()
	{
		UserDialogs.Instance.ShowLoading("Cargando encuestas...");
		ObservableCollection<dt_alumnos_materias_docentes> pendientes = null;
		try
		{
			pendientes = await CargarMisEncuestas();
		}
		catch (Exception)
		{
		}
		UserDialogs.Instance.HideHud();
		if (pendientes == null)
		{
			await DisplayAlert("Welnerix", "No se pudo leer la lista de encuestas.", "Ok");
			return;
		}
		sfGrid.ItemsSource = pendientes;
		lblMensaje.IsVisible = pendientes.Count == 0;
	}

	public async Task<ObservableCollection<dt_alumnos_materias_docentes>> CargarMisEncuestas()
	{
		string registro = Uri.EscapeDataString(Registro().Replace("'", "''"));
		HttpClient client = new HttpClient();
		client.BaseAddress = new Uri(VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/");
		client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

		string items = await client.GetStringAsync("vt_alumnos_materias_docentesOData?$filter=alm_registro eq '" + registro + "'&$orderby=mdu_codigo asc");
		var materias = JsonConvert.DeserializeObject<ODataAlumnosMateriasDocentes>(items);

		items = await client.GetStringAsync(Variables.IPOdata + "EncuestasAlDocenteV2OData?$filter=agd_evaluador eq '" + registro + "'");
		var realizadas = JsonConvert.DeserializeObject<frmAutoEvaluacionDocenteMis.ODataMiAutoevaluacion>(items);

		var pendientes = new ObservableCollection<dt_alumnos_materias_docentes>();
		foreach (var materia in materias.value)
		{
			// An evaluation counts for the teacher and semester it was saved for, whatever the
			// subject; its agd_docente is a number, the row's is ten-digit text.
			bool realizada = realizadas.value.Any(e => e.sem_codigo == materia.sem_codigo && String.Format($"{e.agd_docente:D10}") == materia.agd_docente);
			if (!realizada)
				pendientes.Add(materia);
		}
		return pendientes;
	}

	/// <summary>
	/// The student's registration as the server keeps it (ten digits); it is also the evaluator
	/// recorded with the answers.
	/// </summary>
	private static string Registro() => Variables.g_alm_registro.PadLeft(10, '0');

	private async void sfGrid_GridDoubleTapped(object sender, DataGridCellDoubleTappedEventArgs e)
	{
		var selectedRow = e.RowData as dt_alumnos_materias_docentes;
		if (selectedRow == null)
			return;
		if (!await DisplayAlert("Welnerix", "Realizar la encuesta?", "Aceptar", "Cancelar"))
			return;
		await Navigation.PushModalAsync(new frmEvaluacionAlDocenteV2(selectedRow.sem_codigo, selectedRow.agd_docente, Registro(), selectedRow.docente));
	}

	/// <summary>
	/// Envelope for vt_alumnos_materias_docentesOData: the student's subjects of the semester.
	/// </summary>
	public class ODataAlumnosMateriasDocentes
	{
		[JsonProperty("odata.metadata")]
		public string Metadata { get; set; }
		public List<dt_alumnos_materias_docentes> value { get; set; }
	}
}
