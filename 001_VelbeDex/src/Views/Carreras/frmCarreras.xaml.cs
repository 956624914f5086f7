/*
 * Shows a study plan in a Syncfusion grid (semester, subject code, subject, prerequisite code,
 * prerequisite), with rows fetched as JSON from an OData REST service under
 * Variables.rutaServidor. The constructor builds five themed columns and loads the plan for the
 * user's own career from Variables.g_crr_codigo and g_pns_codigo. The Pregrado, Diplomados and
 * Maestrias handlers fetch a list of careers filtered by Nva_codigo '03', '04' or '05'. Each fills
 * the picker and the shared Variables.TipoIncidencias array, then attaches its matching picker
 * handler. The field subConsulta carries the query to CargarCarreras, so it must be set before
 * Carreras_Traer is called.
 */
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Threading.Tasks;
using System;
using System.Collections.Immutable;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Maui.Controls.Shapes;
using ZXing.Net.Maui.Controls;
using System.Net.Http.Headers;
using System.Text.Json.Serialization;
using Microsoft.Maui.Platform;
using Syncfusion.Maui.DataGrid;

namespace VelbeDex.Views.Carreras;

public partial class frmCarreras : ContentPage
{

	/// <summary>
	/// Newtonsoft target for a grid response: the "odata.metadata" key maps to Metadata, and the
	/// rows arrive in value.
	/// </summary>
	public class ODataHD
	{
		[JsonProperty(PropertyName = "odata.metadata")]
		public string Metadata { get; set; }
		public List<tbl_Carreras> value { get; set; }
	}
	/// <summary>
	/// Static, so it holds the last grid response for every instance of this page; CargarCarreras
	/// overwrites it on each load.
	/// </summary>
	public static ODataHD sqlcnd_IncidenciasHD;
	trx_Carreras trx_carreras = new trx_Carreras();

	public string Modalidad = "03";


	/// <summary>
	/// Same OData envelope shape as ODataHD, but its rows are Cls_Carreras items used to fill the
	/// picker.
	/// </summary>
	public class ODataCarreras
	{
		[JsonProperty(PropertyName = "odata.metadata")]
		public string Metadata { get; set; }
		public List<Cls_Carreras> value { get; set; }
	}

	public class Cls_Carreras
	{
		public string crr_codigo { get; set; }
		public string crr_descripcion { get; set; }
	}

	/// <summary>
	/// Static; holds whichever career list the Pregrado, Diplomados or Maestrias handler fetched
	/// last.
	/// </summary>
	public static ODataCarreras listaCarreras;

	/// <summary>
	/// Relative OData path and filter, appended to the HttpClient base address in CargarCarreras;
	/// the last writer before Carreras_Traer decides what the grid shows.
	/// </summary>
	public string subConsulta="";

	public frmCarreras()
	{
		InitializeComponent();
		var carreras = new trx_Carreras();

		//Picker
		PckCarreras.Title = "Elije una opción...";
		var theme = Microsoft.Maui.Controls.Application.Current.RequestedTheme;
		// The theme is matched by its string name, so any value other than "Dark", including an
		// unspecified theme, takes the light branch.
		if (theme.ToString() == "Dark")
		{
			PckCarreras.BackgroundColor = Colors.Black;
			PckCarreras.TextColor = Colors.White;

			lblCarreras.BackgroundColor = Colors.Black;
			lblCarreras.TextColor = Colors.White;
		}
		else
		{
			PckCarreras.BackgroundColor = Colors.White;
			PckCarreras.TextColor = Colors.Black;

			lblCarreras.BackgroundColor = Colors.White;
			lblCarreras.TextColor = Colors.Black;
		}
		//fin picker



		var Columna_pns_nivel = new DataGridTextColumn()
		{
			MappingName = "pns_nivel",
			CellTextAlignment = TextAlignment.Center,
			Visible = true,
			HeaderTemplate = new DataTemplate(() =>
			{
				// A new label is built each time the template is instantiated; all five headers
				// share this styling and differ only in text.
				var headercell = new Label
				{
					Text = "Semestre",
					BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("555759"),
					TextColor = Variables.BackHeaderColumna,
					FontAttributes = FontAttributes.Bold,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = 12,
					VerticalTextAlignment = TextAlignment.Center
				};
				return headercell;
			})
		};


		var Columna_mat_sigla = new DataGridTextColumn()
		{
			MappingName = "mat_sigla",
			CellTextAlignment = TextAlignment.Center,
			HeaderTemplate = new DataTemplate(() =>
			{
				var headercell = new Label
				{
					Text = "Sigla",
					BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("555759"),
					TextColor = Variables.BackHeaderColumna,
					FontAttributes = FontAttributes.Bold,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = 12,
					VerticalTextAlignment = TextAlignment.Center
				};
				return headercell;
			})
		};


		var Columna_mat_descripcion = new DataGridTextColumn()
		{
			MappingName = "mat_descripcion",
			CellTextAlignment = TextAlignment.Start,
			HeaderTemplate = new DataTemplate(() =>
			{
				var headercell = new Label
				{
					Text = "Materia",
					BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("555759"),
					TextColor = Variables.BackHeaderColumna,
					FontAttributes = FontAttributes.Bold,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = 12,
					VerticalTextAlignment = TextAlignment.Center
				};
				return headercell;
			})
		};


		var Columna_Sigla_requisito = new DataGridTextColumn()
		{
			MappingName = "Sigla_requisito",
			CellTextAlignment = TextAlignment.Start,
			HeaderTemplate = new DataTemplate(() =>
			{
				// Its header text is "Sigla", the same as mat_sigla, so the two columns are told
				// apart only by their position.
				var headercell = new Label
				{
					Text = "Sigla",
					BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("555759"),
					TextColor = Variables.BackHeaderColumna,
					FontAttributes = FontAttributes.Bold,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = 12,
					VerticalTextAlignment = TextAlignment.Center
				};
				return headercell;
			})
		};

		var Columna_mate_requisito = new DataGridTextColumn()
		{
			MappingName = "mate_requisito",
			CellTextAlignment = TextAlignment.Start,
			HeaderTemplate = new DataTemplate(() =>
			{
				var headercell = new Label
				{
					Text = "Requisito",
					BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("555759"),
					TextColor = Variables.BackHeaderColumna,
					FontAttributes = FontAttributes.Bold,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = 12,
					VerticalTextAlignment = TextAlignment.Center
				};
				return headercell;
			})
		};



		// Group captions replace {Key} with the group's value.
		sfGrid.GroupCaptionTextFormat = "Semestre: {Key}";
		// The order of these Add calls fixes indexes 0 to 4, which sfGrid_GridLoaded and
		// MiCarrera_Clicked use to reach columns.
		sfGrid.Columns.Add(Columna_pns_nivel);
		sfGrid.Columns.Add(Columna_mat_sigla);
		sfGrid.Columns.Add(Columna_mat_descripcion);
		sfGrid.Columns.Add(Columna_Sigla_requisito);
		sfGrid.Columns.Add(Columna_mate_requisito);

		theme = Microsoft.Maui.Controls.Application.Current.RequestedTheme;
		if (theme.ToString() == "Dark")
		{
			// The keys "fondoTextoDark" and "fondoTextoLight" must be defined in the application
			// resources for these casts to yield a Style.
			Columna_pns_nivel.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];
			Columna_Sigla_requisito.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];
			Columna_mat_sigla.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];
			Columna_mate_requisito.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];
			Columna_mat_descripcion.CellStyle = (Style)Application.Current.Resources["fondoTextoDark"];
			
		}
		else
		{

			Columna_pns_nivel.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];
			Columna_Sigla_requisito.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];
			Columna_mat_sigla.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];
			Columna_mate_requisito.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];
			Columna_mat_descripcion.CellStyle = (Style)Application.Current.Resources["fondoTextoLight"];
		}

		// Widths are set on load because the grid's own Width is only known once it has been laid
		// out.
		sfGrid.DataGridLoaded += sfGrid_GridLoaded;

		sfGrid.QueryRowHeight += DataGrid_QueryRowHeight;

		// Codes are concatenated straight into the quoted filter values; this same string is
		// rebuilt in MiCarrera_Clicked.
		subConsulta = "vt_carrerasOData?$filter=crr_codigo eq '" + Variables.g_crr_codigo + "' and pns_codigo eq '" + Variables.g_pns_codigo + "'";


		Carreras_Traer("micarrera");

	}

	/// <summary>
	/// Row index 0 keeps its default height; every other row is sized to its content through
	/// GetIntrinsicRowHeight, and Handled tells the grid to use that height.
	/// </summary>
	private void DataGrid_QueryRowHeight(object sender, DataGridQueryRowHeightEventArgs e)
	{
		if (e.RowIndex != 0)
		{
			e.Height = e.GetIntrinsicRowHeight(e.RowIndex);
			e.Handled = true;
		}
	}

	private void sfGrid_GridLoaded(object sender, EventArgs e)
	{
		// Widths are percentages of the grid width: for a 400-unit grid, width is 4 and the
		// columns get 8, 100, 200, 100 and 200, which together make 152% of the visible width.
		var width = sfGrid.Width / 100;
		sfGrid.Columns[0].Width = width * 2;
		sfGrid.Columns[1].Width = width * 25;
		sfGrid.Columns[2].Width = width * 50;
		sfGrid.Columns[3].Width = width * 25;
		sfGrid.Columns[4].Width = width * 50;
	}

	/// <summary>
	/// Fire-and-forget: the load is posted to the main thread and this method returns before it
	/// finishes, so result is never read here.
	/// </summary>
	private void Carreras_Traer(string tipoConsulta)
    {
		int result = 0;
		Microsoft.Maui.Controls.Device.BeginInvokeOnMainThread(async () =>
		{
			result = await CargarCarreras(tipoConsulta);
		});

	}

	/// <summary>
	/// Sends a GET for subConsulta and deserializes the body into sqlcnd_IncidenciasHD. It copies
	/// five fields of each row into a new ObservableCollection and binds that to the grid. It
	/// returns the row count, which is 0 when value is null, when tipo is "pregrado", or when any
	/// exception is swallowed.
	/// </summary>
	public async Task<int> CargarCarreras(string tipo)
	{
		int CantidadServerHD = 0;
		//Consumiendo
		string url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
		var httpClient1 = new System.Net.Http.HttpClient
		{
			BaseAddress = new Uri(url),
			DefaultRequestHeaders = { Accept = { new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json") } }
		};

		try
		{
			// The grid is cleared first, so a failed request leaves it empty rather than showing
			// the previous plan.
			sfGrid.ItemsSource = null;
			ObservableCollection<tbl_Carreras> observable_HD;

			switch (tipo)
            {
				case "micarrera":
					var getTask1 = await httpClient1.GetAsync(subConsulta);
					// The body is read by blocking on .Result, and the status code is not checked
					// before it is deserialized.
					sqlcnd_IncidenciasHD = JsonConvert.DeserializeObject<ODataHD>(getTask1.Content.ReadAsStringAsync().Result);
					// A null value leaves CantidadServerHD at 0, so an empty collection is bound.
					if (sqlcnd_IncidenciasHD.value != null)
					{
						CantidadServerHD = sqlcnd_IncidenciasHD.value.Count();
					}
					observable_HD = new ObservableCollection<tbl_Carreras>();
					for (int k = 0; k < CantidadServerHD; k++)
					{
						observable_HD.Add(new tbl_Carreras()
						{
							pns_nivel = sqlcnd_IncidenciasHD.value[k].pns_nivel,
							mat_sigla = sqlcnd_IncidenciasHD.value[k].mat_sigla,
							mat_descripcion = sqlcnd_IncidenciasHD.value[k].mat_descripcion,
							Sigla_requisito = sqlcnd_IncidenciasHD.value[k].Sigla_requisito,
							mate_requisito = sqlcnd_IncidenciasHD.value[k].mate_requisito
						});
					}
					// With auto-generation off, only the five columns added in the constructor are
					// shown.
					sfGrid.AutoGenerateColumnsMode = AutoGenerateColumnsMode.None;
					sfGrid.ItemsSource = observable_HD;
					break;
				// Nothing is loaded here: the grid stays cleared and 0 is returned.
				case "pregrado":
					break;
			}

				

				
		}
		catch (Exception ex)
		{

		}
		return CantidadServerHD;
	}


	/// <summary>
	/// Removing a handler that is not attached does nothing, so calling this and then adding one
	/// handler leaves exactly one of the three attached.
	/// </summary>
	private void QuitarManejadoresPicker()
	{
		PckCarreras.SelectedIndexChanged -= myPickerCarrerasSelectedIndexChanged;
		PckCarreras.SelectedIndexChanged -= myPickerDiplomadosSelectedIndexChanged;
		PckCarreras.SelectedIndexChanged -= myPickerMaestriasSelectedIndexChanged;
	}


	/// <summary>
	/// Lists the careers with Nva_codigo '03' whose plan code equals crr_pensumactual, then wires
	/// the picker to load the chosen career's plan.
	/// </summary>
	private async void OtrasCarreras_Clicked(object sender, EventArgs e)
	{


		lblCarreras.Text =  "Pregrado";

		try
		{
		subConsulta = "vt_carreras_unicoOData?$filter=Nva_codigo eq '03' and pns_codigo eq crr_pensumactual";
		string url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
		var httpClient1 = new System.Net.Http.HttpClient
		{
			BaseAddress = new Uri(url),
			DefaultRequestHeaders = { Accept = { new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json") } }
		};

		var getTask1 = await httpClient1.GetAsync(subConsulta);
		string jsonCarreras = getTask1.Content.ReadAsStringAsync().Result;

		sfGrid.ItemsSource = null;
		lblCarreras.IsVisible = true;
		PckCarreras.IsVisible = true;


		var trx_carrera = new trx_Carreras();
		listaCarreras = JsonConvert.DeserializeObject<ODataCarreras>(jsonCarreras);



		var TipoInci_list = new List<Cls_Carreras>();
		PckCarreras.Items.Clear();
		// Row i of TipoIncidencias receives the code and description of the picker item at index
		// i; the picker handlers rely on this match.
		for (int i = 0; i < listaCarreras.value.Count(); i++)
		{
			Variables.TipoIncidencias[i, 0] = listaCarreras.value[i].crr_codigo;
			Variables.TipoIncidencias[i, 1] = listaCarreras.value[i].crr_descripcion;
			PckCarreras.Items.Add(listaCarreras.value[i].crr_descripcion);

		}

		}
		catch (Exception)
		{
			// An exception returns before the handler swap, so whichever picker handler was
			// attached before stays attached.
			return;
		}

		QuitarManejadoresPicker();
		PckCarreras.SelectedIndexChanged += myPickerCarrerasSelectedIndexChanged;
		// The handler is attached before the selection is reset; if this raises
		// SelectedIndexChanged, the handler sees -1 and ignores it.
		PckCarreras.SelectedIndex = -1;
	}



	public void myPickerCarrerasSelectedIndexChanged(object sender, EventArgs e)
	{
		var selectedIndex = PckCarreras.SelectedIndex;
		if (selectedIndex != -1)
		{
			// The picker index is used as the row in TipoIncidencias to get the code filled for
			// that item.
			string seleccion = Variables.TipoIncidencias[selectedIndex, 0];
			// Unlike the list query, this one targets vt_carrerasOData and adds the chosen
			// crr_codigo, so the grid gets the study-plan rows for one career.
			subConsulta = "vt_carrerasOData?$filter=Nva_codigo eq '03' and pns_codigo eq crr_pensumactual and crr_codigo eq '" + seleccion + "'";
			Carreras_Traer("micarrera");
		}
	}


	/// <summary>
	/// Hides the picker and resets the query to the user's own career, as the constructor does.
	/// </summary>
	private void MiCarrera_Clicked(object sender, EventArgs e)
	{
		lblCarreras.IsVisible = false;
		PckCarreras.IsVisible = false;

		subConsulta = "vt_carrerasOData?$filter=crr_codigo eq '" + Variables.g_crr_codigo + "' and pns_codigo eq '" + Variables.g_pns_codigo + "'";
		Carreras_Traer("micarrera");
		// These run right away, while the load posted by Carreras_Traer may still be pending.
		sfGrid.Columns[3].Visible = true;
		sfGrid.Columns[4].Visible = true;

	}




	/// <summary>
	/// Same flow as OtrasCarreras_Clicked with Nva_codigo '04', except the grid is cleared and the
	/// picker shown before the request starts.
	/// </summary>
	private async void Diplomados_Clicked(object sender, EventArgs e)
	{
			
		lblCarreras.Text = "Diplomados";
		sfGrid.ItemsSource = null;
		lblCarreras.IsVisible = true;
		PckCarreras.IsVisible = true;

		
			var trx_carrera = new trx_Carreras();

			try
			{
			subConsulta = "vt_carreras_unicoOData?$filter=Nva_codigo eq '04' and pns_codigo eq crr_pensumactual";
			string url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
			var httpClient1 = new System.Net.Http.HttpClient
			{
				BaseAddress = new Uri(url),
				DefaultRequestHeaders = { Accept = { new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json") } }
			};

			var getTask1 = await httpClient1.GetAsync(subConsulta);
			string jsonCarreras = getTask1.Content.ReadAsStringAsync().Result;

			sfGrid.ItemsSource = null;
			lblCarreras.IsVisible = true;
			PckCarreras.IsVisible = true;

			listaCarreras = JsonConvert.DeserializeObject<ODataCarreras>(jsonCarreras);

		

			var TipoInci_list = new List<Cls_Carreras>();
			PckCarreras.Items.Clear();
			for (int i = 0; i < listaCarreras.value.Count(); i++)
			{
				Variables.TipoIncidencias[i, 0] = listaCarreras.value[i].crr_codigo;
				Variables.TipoIncidencias[i, 1] = listaCarreras.value[i].crr_descripcion;
				PckCarreras.Items.Add(listaCarreras.value[i].crr_descripcion);

			}

			}
			catch (Exception)
			{
				return;
			}

			QuitarManejadoresPicker();
			PckCarreras.SelectedIndexChanged += myPickerDiplomadosSelectedIndexChanged;
			PckCarreras.SelectedIndex = -1;

	}

	/// <summary>
	/// Same as the Pregrado picker handler, but it keeps Nva_codigo '04' in the filter.
	/// </summary>
	public void myPickerDiplomadosSelectedIndexChanged(object sender, EventArgs e)
	{
		var selectedIndex = PckCarreras.SelectedIndex;
		if (selectedIndex != -1)
		{
			string seleccion = Variables.TipoIncidencias[selectedIndex, 0];
			subConsulta = "vt_carrerasOData?$filter=Nva_codigo eq '04' and pns_codigo eq crr_pensumactual and crr_codigo eq '" + seleccion + "'";
			Carreras_Traer("micarrera");

		}

	}



	/// <summary>
	/// Same flow as Diplomados_Clicked with Nva_codigo '05'.
	/// </summary>
	private async void Maestrias_Clicked(object sender, EventArgs e)
	{
			
		lblCarreras.Text = "Maestrias";
		sfGrid.ItemsSource = null;
		lblCarreras.IsVisible = true;
		PckCarreras.IsVisible = true;


			var trx_carrera = new trx_Carreras();

			try
			{
			subConsulta = "vt_carreras_unicoOData?$filter=Nva_codigo eq '05' and pns_codigo eq crr_pensumactual";
			string url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
			var httpClient1 = new System.Net.Http.HttpClient
			{
				BaseAddress = new Uri(url),
				DefaultRequestHeaders = { Accept = { new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json") } }
			};

			var getTask1 = await httpClient1.GetAsync(subConsulta);
			string jsonCarreras = getTask1.Content.ReadAsStringAsync().Result;

			sfGrid.ItemsSource = null;
			lblCarreras.IsVisible = true;
			PckCarreras.IsVisible = true;



			listaCarreras = JsonConvert.DeserializeObject<ODataCarreras>(jsonCarreras);

			PckCarreras.Items.Clear();

		
			var TipoInci_list = new List<Cls_Carreras>();
			PckCarreras.Items.Clear();
			for (int i = 0; i < listaCarreras.value.Count(); i++)
			{
				Variables.TipoIncidencias[i, 0] = listaCarreras.value[i].crr_codigo;
				Variables.TipoIncidencias[i, 1] = listaCarreras.value[i].crr_descripcion;
				PckCarreras.Items.Add(listaCarreras.value[i].crr_descripcion);

			}

			}
			catch (Exception)
			{
				return;
			}

			QuitarManejadoresPicker();
			PckCarreras.SelectedIndexChanged += myPickerMaestriasSelectedIndexChanged;
			PckCarreras.SelectedIndex = -1;
	}

	/// <summary>
	/// Same as the other picker handlers, with Nva_codigo '05' in the filter.
	/// </summary>
	public void myPickerMaestriasSelectedIndexChanged(object sender, EventArgs e)
	{
		var selectedIndex = PckCarreras.SelectedIndex;
		if (selectedIndex != -1)
		{
			string seleccion = Variables.TipoIncidencias[selectedIndex, 0];
			subConsulta = "vt_carrerasOData?$filter=Nva_codigo eq '05' and pns_codigo eq crr_pensumactual and crr_codigo eq '" + seleccion + "'";
			Carreras_Traer("micarrera");

		}

	}

}
