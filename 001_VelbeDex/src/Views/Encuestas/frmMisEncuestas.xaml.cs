using VelbeDex.Datos.Tablas;
using Syncfusion.Maui.DataGrid;
using Newtonsoft.Json;
using Controls.UserDialogs.Maui;

namespace VelbeDex.Views.Encuestas;

/// <summary>
/// Visitas en el Aula: the classroom-visit surveys (EncuestasCalidad) the user made as evaluator
/// or received as teacher, newest first. A double tap shows the visit's detail.
/// </summary>
public partial class frmMisEncuestas : ContentPage
{
	public frmMisEncuestas()
	{
		InitializeComponent();
		CargaPrincipalEncuestas();
	}

	/// <summary>
	/// A failed read, whether from the network or the JSON, ends as a null list and the same alert.
	/// The loading indicator is hidden first in either case.
	/// </summary>
	private async void CargaPrincipalEncuestas()
	{
		UserDialogs.Instance.ShowLoading("Cargando encuestas...");
		List<EncuestasCalidad> visitas = null;
		try
		{
			visitas = await CargarMisEncuestas();
		}
		catch (Exception)
		{
		}
		UserDialogs.Instance.HideHud();
		if (visitas == null)
		{
			await DisplayAlert("Welnerix", "No se pudo leer la lista de encuestas.", "Ok");
			return;
		}
		sfGrid.ItemsSource = visitas;
		// An empty reply is not a failure: the grid is emptied and lblMensaje is shown.
		lblMensaje.IsVisible = visitas.Count == 0;
	}

	public async Task<List<EncuestasCalidad>> CargarMisEncuestas()
	{
		HttpClient client = new HttpClient();
		client.BaseAddress = new Uri(VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/");
		client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
		// The evaluator is kept as ten-digit text, the visited teacher as a number.
		string uri = "EncuestasCalidadOData?$filter=agd_evaluador eq '" + String.Format($"{Variables.g_idcont:D10}") + "' or agd_docente eq " + Variables.g_idcont
			+ "&$orderby=fecha desc";
		string items = await client.GetStringAsync(uri);
		// The reply is read with frmAutoEvaluacionDocenteMis's envelope, and only its value rows
		// are kept.
		return JsonConvert.DeserializeObject<frmAutoEvaluacionDocenteMis.ODataEncuestasCalidad>(items).value;
	}

	private async void sfGrid_GridDoubleTapped(object sender, DataGridCellDoubleTappedEventArgs e)
	{
		var visita = e.RowData as EncuestasCalidad;
		if (visita == null)
			return;
		await DisplayAlert("Visita en el Aula",
			"Fecha: " + visita.fecha?.ToString("dd/MM/yyyy HH:mm") +
			"\nDocente: " + String.Format($"{visita.agd_docente:D10}") +
			"\nEvaluador: " + visita.agd_evaluador +
			"\nMateria: " + visita.mat_codigo + " Grupo: " + visita.grp_grupo + " Horario: " + visita.horario +
			"\nTema: " + visita.tema +
			"\nEstudiantes: " + visita.estudiantes +
			"\n" + visita.d241 +
			"\n" + visita.d242, "Ok");
	}
}
