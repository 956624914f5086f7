using VelbeDex.Datos.Tablas;
using VelbeDex.ViewModel;
using Syncfusion.Maui.DataGrid;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using Controls.UserDialogs.Maui;

namespace VelbeDex.Views.Encuestas;

/// <summary>
/// Evaluación Docente (JA): the teachers whose chief (agd_jefe) is the user, less those the user
/// has already evaluated in that semester. A double tap opens frmEvaluacionAlDocenteV2 with the
/// user as evaluator.
/// </summary>
public partial class frmMisEncuestasGeneral : ContentPage
{
	public frmMisEncuestasGeneral()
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
		ObservableCollection<vt_docentes_jefes_semestre> pendientes = null;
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

	public async Task<ObservableCollection<vt_docentes_jefes_semestre>> CargarMisEncuestas()
	{
		// Agenda codes are kept as ten-digit text (agd_jefe, agd_docente, agd_evaluador).
		string agenda = String.Format($"{Variables.g_idcont:D10}");
		HttpClient client = new HttpClient();
		client.BaseAddress = new Uri(VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/");
		client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

		string items = await client.GetStringAsync("vt_docentes_jefes_semestreOData?$filter=agd_jefe eq '" + agenda + "'&$orderby=docente asc");
		var docentes = JsonConvert.DeserializeObject<TestDetalleRepository0.ODataEncuestasAlDocenteTodosLosDocentes>(items);

		items = await client.GetStringAsync(Variables.IPOdata + "EncuestasAlDocenteV2OData?$filter=agd_evaluador eq '" + agenda + "'");
		var realizadas = JsonConvert.DeserializeObject<frmAutoEvaluacionDocenteMis.ODataMiAutoevaluacion>(items);

		var pendientes = new ObservableCollection<vt_docentes_jefes_semestre>();
		foreach (var docente in docentes.value)
		{
			// An evaluation counts for the teacher and semester it was saved for; its agd_docente
			// is a number, the row's is ten-digit text.
			bool realizada = realizadas.value.Any(e => e.sem_codigo == docente.sem_codigo && String.Format($"{e.agd_docente:D10}") == docente.agd_docente);
			if (!realizada)
				pendientes.Add(docente);
		}
		return pendientes;
	}

	private async void sfGrid_GridDoubleTapped(object sender, DataGridCellDoubleTappedEventArgs e)
	{
		var selectedRow = e.RowData as vt_docentes_jefes_semestre;
		if (selectedRow == null)
			return;
		if (!await DisplayAlert("Welnerix", "Realizar la encuesta?", "Aceptar", "Cancelar"))
			return;
		// The chief of the row is the user, and is the evaluator recorded with the answers.
		await Navigation.PushModalAsync(new frmEvaluacionAlDocenteV2(selectedRow.sem_codigo, selectedRow.agd_docente, selectedRow.agd_jefe, selectedRow.docente));
	}
}
