using VelbeDex.Datos.Tablas;
using VelbeDex.ViewModel;
using Syncfusion.Maui.DataGrid;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using Controls.UserDialogs.Maui;

namespace VelbeDex.Views.Encuestas;

/// <summary>
/// The area surveys (Variables.TipoEncuesta: "Investigación", "Entrega de Notas", "Uso de
/// Plataforma", "Asiste Capacitaciones"): the teachers of the survey semester with no record yet
/// of that survey. A double tap opens that area's form for the teacher.
/// </summary>
public partial class frmMisEncuestasGeneralAreas : ContentPage
{
	string _tipo = "";

	public frmMisEncuestasGeneralAreas()
	{
		InitializeComponent();
		CargaPrincipalEncuestas(Variables.TipoEncuesta);
		// The four area forms send this message once a record is saved; the list is read again,
		// so the recorded teacher leaves it.
		WeakReferenceMessenger.Default.Register<App, string>(this, "CargarPrincipalEncuestasMess", (r, sender) =>
		{
			CargaPrincipalEncuestas(_tipo);
		});
	}

	/// <summary>
	/// The shell builds the page of a flyout item before AppShell.OnNavigatingAsync sets
	/// TipoEncuesta, so that copy is read again for the survey chosen last when it shows again.
	/// </summary>
	protected override void OnAppearing()
	{
		base.OnAppearing();
		if (Variables.TipoEncuesta != "" && Variables.TipoEncuesta != _tipo)
			CargaPrincipalEncuestas(Variables.TipoEncuesta);
	}

	private async void CargaPrincipalEncuestas(string tipo)
	{
		_tipo = tipo;
		Title = tipo;
		Instrucciones10.Text = tipo;
		UserDialogs.Instance.ShowLoading("Cargando encuestas...");
		ObservableCollection<vt_docentes_jefes_semestre> pendientes = null;
		try
		{
			pendientes = await CargarMisEncuestas(tipo);
		}
		catch (Exception)
		{
		}
		UserDialogs.Instance.HideHud();
		// Loads that end after another survey was chosen are dropped.
		if (tipo != _tipo)
			return;
		if (pendientes == null)
		{
			await DisplayAlert("Welnerix", "No se pudo leer la lista de encuestas.", "Ok");
			return;
		}
		sfGrid.ItemsSource = pendientes;
		lblMensaje.IsVisible = pendientes.Count == 0;
	}

	/// <summary>
	/// The teachers of the survey semester (app_semestre.semestre_encuestas), by name, kept when no
	/// record of the survey has their semester and agenda code (as TestDetalleRepository0 compares
	/// them). Any other survey name gives an empty list.
	/// </summary>
	public async Task<ObservableCollection<vt_docentes_jefes_semestre>> CargarMisEncuestas(string tipo)
	{
		var pendientes = new ObservableCollection<vt_docentes_jefes_semestre>();
		string realizadas = tipo switch
		{
			"Investigación" => "InvestigacionsOData",
			"Uso de Plataforma" => "UsoPlataformasOData",
			"Asiste Capacitaciones" => "AsisteCapacitacionesOData",
			"Entrega de Notas" => "EntregaNotasOData",
			_ => ""
		};
		if (realizadas == "")
			return pendientes;

		HttpClient client = new HttpClient();
		client.BaseAddress = new Uri(VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/");
		client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

		string items = await client.GetStringAsync("app_semestreOData");
		string semestre = JsonConvert.DeserializeObject<AppShell.ODataSemestre>(items).value[0].semestre_encuestas ?? "";
		string semestreFiltro = Uri.EscapeDataString(semestre.Replace("'", "''"));

		items = await client.GetStringAsync("vt_docentes_jefes_semestreOData?$filter=sem_codigo eq '" + semestreFiltro + "'&$orderby=docente asc");
		var docentes = JsonConvert.DeserializeObject<TestDetalleRepository0.ODataEncuestasAlDocenteTodosLosDocentes>(items);

		items = await client.GetStringAsync(Variables.IPOdata + realizadas + "?$filter=sem_codigo eq '" + semestreFiltro + "'");
		List<(string sem_codigo, int agd_docente)> hechas = tipo switch
		{
			"Investigación" => JsonConvert.DeserializeObject<TestDetalleRepository0.ODataMisEncuestasInvestigacionRealizadas>(items).value.Select(x => (x.sem_codigo, x.agd_docente)).ToList(),
			"Uso de Plataforma" => JsonConvert.DeserializeObject<TestDetalleRepository0.ODataMisEncuestasUsoDePlataformaRealizadas>(items).value.Select(x => (x.sem_codigo, x.agd_docente)).ToList(),
			"Asiste Capacitaciones" => JsonConvert.DeserializeObject<TestDetalleRepository0.ODataMisEncuestasAsisteCapacitacionesRealizadas>(items).value.Select(x => (x.sem_codigo, x.agd_docente)).ToList(),
			_ => JsonConvert.DeserializeObject<TestDetalleRepository0.ODataMisEncuestasEntregaDeNotasRealizadas>(items).value.Select(x => (x.sem_codigo, x.agd_docente)).ToList()
		};

		foreach (var docente in docentes.value)
		{
			if (!hechas.Any(h => h.sem_codigo == docente.sem_codigo && h.agd_docente == int.Parse(docente.agd_docente)))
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
		string evaluador = String.Format($"{Variables.g_idcont:D10}");
		Page encuesta = _tipo switch
		{
			"Investigación" => new frmInvestigacion(selectedRow.sem_codigo, selectedRow.agd_docente, evaluador, selectedRow.docente),
			"Uso de Plataforma" => new frmUsoPlataforma(selectedRow.sem_codigo, selectedRow.agd_docente, evaluador, selectedRow.docente),
			"Asiste Capacitaciones" => new frmAsisteCapacitaciones(selectedRow.sem_codigo, selectedRow.agd_docente, evaluador, selectedRow.docente),
			_ => new frmEntregaNotas(selectedRow.sem_codigo, selectedRow.agd_docente, evaluador, selectedRow.docente)
		};
		await Navigation.PushModalAsync(encuesta);
	}

}
