/*
 * Loads the questions of one training survey from the server and shows only the on-screen question
 * blocks that the response names. The constructor stores the context it is given, puts the docente
 * in the title, shows a loading dialog and starts CargarEncuestaConIndicador, which awaits
 * CargarEncuestaCalidad and hides the dialog once it ends. While the request runs, the constructor
 * sets the selected-text colour on the answer controls. CargarEncuestaCalidad builds a key from
 * each question's idTipo, idDimension and nroPregunta, then reveals the controls named after that
 * key and fills in their order, number and text.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Text;
using Microsoft.Maui.Layouts;
using System.Linq;
using Newtonsoft.Json;
using Controls.UserDialogs.Maui;
using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Inputs;
using VelbeDex.Datos.Tablas;
using Microsoft.Maui.Controls.Compatibility;

namespace VelbeDex.Views.Encuestas;


public partial class frmAsisteCapacitaciones : ContentPage
{
	/// <summary>
	/// Answer holders named after the question keys they belong to; no method shown here reads or
	/// writes them.
	/// </summary>
	string r231 = "", r238 = "", r241 = "", r242 = "";
	string e219 = "", e251= "";
	/// <summary>
	/// Context for the survey: the constructor sets _sem_codigo, _agd_evaluador and _agd_docente
	/// from its arguments and resets every other field in this group to an empty string.
	/// </summary>
	string _sem_codigo = "";
	string _grp_grupo = "";
	string _mat_codigo = "";
	string _agd_evaluador = "";
	string _agd_docente = "";
	string _horario = "";
	string _tema = "";
	string _cantidad = "";
	string _modulo = "";
	/// <summary>
	/// Integer answer holders whose names follow the control names, tipo_dimension_pregunta, so
	/// r3_2_12 lines up with R3_2_12 and the key "3212".
	/// </summary>
	int r6_4_1, r3_1_2, r3_1_3, r3_1_4, r3_1_5, r3_1_6, r3_1_7, r3_1_8, r3_1_9, r3_1_10, r3_2_11, r3_2_12, r3_3_13, r3_3_14, r3_4_15, r3_4_16, r3_4_17, r3_4_18, r3_4_19, r3_5_20, r3_5_21, r3_5_22, r3_5_23, r3_5_24, r3_5_25;
	bool Datos;

	/// <summary>
	/// docente must not be null, because the title calls Trim on it; Dim211 shows the untrimmed
	/// value.
	/// </summary>
	public frmAsisteCapacitaciones(string sem_codigo, string agd_docente, string agd_evaluador, string docente)
	{
		InitializeComponent();

		_sem_codigo = sem_codigo;
		_grp_grupo = "";
		_mat_codigo = "";
		_agd_evaluador = agd_evaluador;
		_agd_docente = agd_docente;
		_horario = "";
		_tema = "";
		_cantidad = "";
		_modulo = "";

		// The header controls become visible before the load starts, so they appear even if the
		// load fails. BDim1 stays visible until a question with key "641" hides it.
		TIT.IsVisible = true;
		Dim211.IsVisible = true;
		BDim1.IsVisible = true;
		Dim211.Text = docente;
		TIT.Text = "Capacitaciones (" + docente.Trim() + ")";

		// The loading dialog stays up until the question load ends, whether or not it succeeds.
		UserDialogs.Instance.ShowLoading("Cargando preguntas...");
		// The question load runs on the UI thread without blocking it, and the controls are set
		// when the response arrives.
		CargarEncuestaConIndicador();

		// Each assignment replaces the control's SelectionIndicatorSettings with a new object
		// whose only change is the red text colour. These lines run while the question request is
		// still pending, so the colour is already set when the controls become visible.
		R3_1_2.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};
		R3_1_3.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_1_4.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_1_5.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_1_7.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_1_8.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_2_12.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_4_19.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_1_9.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_1_10.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_2_11.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_1_6.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_3_13.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_3_14.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_4_16.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_4_17.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_4_18.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_4_19.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_5_20.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_5_21.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_5_22.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_5_23.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_5_24.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};

		R3_5_25.SelectionIndicatorSettings = new SelectionIndicatorSettings
		{
			TextColor = Color.FromArgb("#cf0a2c"),
		};
	}

	/// <summary>
	/// The method is async void so the constructor can start it without awaiting. The constructor
	/// therefore returns at once, and nothing outside this method sees the result or any error.
	/// </summary>
	private async void CargarEncuestaConIndicador()
	{
		// Any exception from the load is swallowed here, such as a timeout, a network failure or
		// bad JSON. The page then keeps whatever visibility the controls had when the error
		// happened.
		try
		{
			await CargarEncuestaCalidad();
		}
		catch (Exception)
		{
		}
		finally
		{
			// The finally block always closes the loading dialog that the constructor opened,
			// whether the load succeeds or throws.
			UserDialogs.Instance.HideHud();
		}
	}

	/// <summary>
	/// Asks for a theme and then a student count, and sets Datos to true only when both answers are
	/// non-blank. A null answer means the user cancelled that prompt.
	/// </summary>
	private async void CargarPreguntas()
	{
		var tema = await DisplayPromptAsync("Visitas en Aula", "Ingrese el Tema", "OK", "Cancel");
		if (tema != null)
		{
			if (tema.Trim().Length > 0)
			{
				// The count prompt uses a numeric keyboard and allows at most 3 characters,
				// starting at "1"; the entered text is not kept.
				var cantidad = await DisplayPromptAsync("Visitas en Aula", "Ingrese la cantidad de estudiantes", "OK", "Cancel", maxLength: 3, keyboard: Keyboard.Numeric, initialValue: "1");
				if (cantidad != null)
				{
					if (cantidad.Trim().Length > 0)
					{
						Datos = true;
					}
				}
			}
			else
			{
				// A blank theme shows this alert and returns before the count prompt is ever
				// shown.
				await DisplayAlert("Welnerix", "Debe ingresar el Tema.", "Salir");
				return;
			}
		}
		await DisplayAlert("Welnerix", "Debe ingresar el Tema.", "Salir");

	}

	private void ver_Clicked(object sender, EventArgs e)
	{

	}

	/// <summary>
	/// Returns 1 whenever it finishes without an exception. Exceptions are not caught here and
	/// reach the caller, CargarEncuestaCalidad's wrapper, which swallows them.
	/// </summary>
	public async Task<int> CargarEncuestaCalidad()
	{
		// OData query for questions whose idTipo is 6 and whose Pregunta is not empty, sorted by
		// Orden. Because of the sort, when two rows have the same key, the row that comes later
		// overwrites the controls set by the earlier one.
		string oDataURI = "vtPreguntasOData?$filter=idTipo eq 6 and Pregunta ne ''" + "&$orderby=Orden";
		// No separator is added between the two parts, so rutaServidor must end with a slash. The
		// trailing slash on "oData/" matters: it makes the relative query in oDataURI resolve
		// under that folder instead of replacing it.
		string serviceUrl = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";

		// A new client is created on each call. A server that does not answer within 20 seconds
		// makes GetAsync throw, and the caller swallows that exception.
		HttpClient client = new HttpClient();
		client.BaseAddress = new Uri(serviceUrl);
		client.Timeout = TimeSpan.FromSeconds(20);
		client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
		string URL = oDataURI.Trim();
		// The HTTP status code is never read, so whatever body comes back goes on to the empty
		// check and then to deserialization.
		var Segmento = await client.GetAsync(URL);
		string responseBody = Segmento.Content.ReadAsStringAsync().Result;
		// An empty body skips all UI changes, so Retornar and Guardar keep their XAML visibility
		// and the method still returns 1.
		if (responseBody != "")
		{
			// The JSON is expected to have an OData "value" array that maps to an indexable list
			// of question rows. If that list is missing, the Count call throws, and the caller
			// swallows the error.
			ODataPreguntaEncuestas DATOS = JsonConvert.DeserializeObject<ODataPreguntaEncuestas>(responseBody);
			int Contador = DATOS.value.Count();

			// Both buttons appear as soon as any non-empty body is parsed, even if no row matches
			// a key below.
			Retornar.IsVisible = true;
			Guardar.IsVisible = true;

			for (int i = 0; i < Contador; i++)
			{
				// A null Pregunta would throw at Trim and stop the loop partway. Controls revealed
				// for earlier rows would stay visible.
				if (DATOS.value[i].Pregunta.Trim() != "")
				{
					// The key joins the three numbers as decimal text with no separator. For
					// example, idTipo 6, idDimension 4 and nroPregunta 1 give "641", and 3, 2 and
					// 12 give "3212". These are separate ifs rather than else-ifs, so every test
					// runs for every row, and because the literals are all different, at most one
					// block matches a given row.
					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "641")
					{
						// For each matched key, the B, G and R controls with that suffix become
						// visible. O gets the row's Orden, P its nroPregunta and T the question
						// text. BDim1 is hidden only by this key.
						BDim1.IsVisible = false;
						B6_4_1.IsVisible = true;
						G6_4_1.IsVisible = true;
						R6_4_1.IsVisible = true;

						O6_4_1.Text = DATOS.value[i].Orden.ToString();
						P6_4_1.Text = DATOS.value[i].nroPregunta.ToString();
						T6_4_1.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "312")
					{
						B3_1_2.IsVisible = true;
						G3_1_2.IsVisible = true;
						R3_1_2.IsVisible = true;

						O3_1_2.Text = DATOS.value[i].Orden.ToString();
						P3_1_2.Text = DATOS.value[i].nroPregunta.ToString();
						T3_1_2.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "313")
					{
						B3_1_3.IsVisible = true;
						G3_1_3.IsVisible = true;
						R3_1_3.IsVisible = true;

						O3_1_3.Text = DATOS.value[i].Orden.ToString();
						P3_1_3.Text = DATOS.value[i].nroPregunta.ToString();
						T3_1_3.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "314")
					{
						B3_1_4.IsVisible = true;
						G3_1_4.IsVisible = true;
						R3_1_4.IsVisible = true;

						O3_1_4.Text = DATOS.value[i].Orden.ToString();
						P3_1_4.Text = DATOS.value[i].nroPregunta.ToString();
						T3_1_4.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "315")
					{
						B3_1_5.IsVisible = true;
						G3_1_5.IsVisible = true;
						R3_1_5.IsVisible = true;

						O3_1_5.Text = DATOS.value[i].Orden.ToString();
						P3_1_5.Text = DATOS.value[i].nroPregunta.ToString();
						T3_1_5.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "317")
					{
						B3_1_7.IsVisible = true;
						G3_1_7.IsVisible = true;
						R3_1_7.IsVisible = true;

						O3_1_7.Text = DATOS.value[i].Orden.ToString();
						P3_1_7.Text = DATOS.value[i].nroPregunta.ToString();
						T3_1_7.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "318")
					{
						B3_1_8.IsVisible = true;
						G3_1_8.IsVisible = true;
						R3_1_8.IsVisible = true;

						O3_1_8.Text = DATOS.value[i].Orden.ToString();
						P3_1_8.Text = DATOS.value[i].nroPregunta.ToString();
						T3_1_8.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3212")
					{
						B3_2_12.IsVisible = true;
						G3_2_12.IsVisible = true;
						R3_2_12.IsVisible = true;

						O3_2_12.Text = DATOS.value[i].Orden.ToString();
						P3_2_12.Text = DATOS.value[i].nroPregunta.ToString();
						T3_2_12.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3419")
					{
						B3_4_19.IsVisible = true;
						G3_4_19.IsVisible = true;
						R3_4_19.IsVisible = true;

						O3_4_19.Text = DATOS.value[i].Orden.ToString();
						P3_4_19.Text = DATOS.value[i].nroPregunta.ToString();
						T3_4_19.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3520")
					{
						B3_5_20.IsVisible = true;
						G3_5_20.IsVisible = true;
						R3_5_20.IsVisible = true;

						O3_5_20.Text = DATOS.value[i].Orden.ToString();
						P3_5_20.Text = DATOS.value[i].nroPregunta.ToString();
						T3_5_20.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3521")
					{
						B3_5_21.IsVisible = true;
						G3_5_21.IsVisible = true;
						R3_5_21.IsVisible = true;

						O3_5_21.Text = DATOS.value[i].Orden.ToString();
						P3_5_21.Text = DATOS.value[i].nroPregunta.ToString();
						T3_5_21.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3522")
					{
						B3_5_22.IsVisible = true;
						G3_5_22.IsVisible = true;
						R3_5_22.IsVisible = true;

						O3_5_22.Text = DATOS.value[i].Orden.ToString();
						P3_5_22.Text = DATOS.value[i].nroPregunta.ToString();
						T3_5_22.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3523")
					{
						B3_5_23.IsVisible = true;
						G3_5_23.IsVisible = true;
						R3_5_23.IsVisible = true;

						O3_5_23.Text = DATOS.value[i].Orden.ToString();
						P3_5_23.Text = DATOS.value[i].nroPregunta.ToString();
						T3_5_23.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3524")
					{
						B3_5_24.IsVisible = true;
						G3_5_24.IsVisible = true;
						R3_5_24.IsVisible = true;

						O3_5_24.Text = DATOS.value[i].Orden.ToString();
						P3_5_24.Text = DATOS.value[i].nroPregunta.ToString();
						T3_5_24.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3525")
					{
						B3_5_25.IsVisible = true;
						G3_5_25.IsVisible = true;
						R3_5_25.IsVisible = true;

						O3_5_25.Text = DATOS.value[i].Orden.ToString();
						P3_5_25.Text = DATOS.value[i].nroPregunta.ToString();
						T3_5_25.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "319")
					{
						B3_1_9.IsVisible = true;
						G3_1_9.IsVisible = true;
						R3_1_9.IsVisible = true;

						O3_1_9.Text = DATOS.value[i].Orden.ToString();
						// In this block and in the "3110" block, P receives Orden rather than
						// nroPregunta.
						P3_1_9.Text = DATOS.value[i].Orden.ToString();
						T3_1_9.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3110")
					{
						B3_1_10.IsVisible = true;
						G3_1_10.IsVisible = true;
						R3_1_10.IsVisible = true;

						O3_1_10.Text = DATOS.value[i].Orden.ToString();
						P3_1_10.Text = DATOS.value[i].Orden.ToString();
						T3_1_10.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3211")
					{
						B3_2_11.IsVisible = true;
						G3_2_11.IsVisible = true;
						R3_2_11.IsVisible = true;

						O3_2_11.Text = DATOS.value[i].Orden.ToString();
						P3_2_11.Text = DATOS.value[i].nroPregunta.ToString();
						T3_2_11.Text = DATOS.value[i].Pregunta;
					}

					// Keys "231" and "238" only reveal their hInicio/R231 and hFin/R238 pair. No
					// order, number or question text is written for them.
					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "231")
					{
						hInicio.IsVisible = true;
						R231.IsVisible = true;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "316")
					{
						B3_1_6.IsVisible = true;
						G3_1_6.IsVisible = true;
						R3_1_6.IsVisible = true;

						O3_1_6.Text = DATOS.value[i].Orden.ToString();
						P3_1_6.Text = DATOS.value[i].nroPregunta.ToString();
						T3_1_6.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3313")
					{
						B3_3_13.IsVisible = true;
						G3_3_13.IsVisible = true;
						R3_3_13.IsVisible = true;

						O3_3_13.Text = DATOS.value[i].Orden.ToString();
						P3_3_13.Text = DATOS.value[i].nroPregunta.ToString();
						T3_3_13.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3314")
					{
						B3_3_14.IsVisible = true;
						G3_3_14.IsVisible = true;
						R3_3_14.IsVisible = true;

						O3_3_14.Text = DATOS.value[i].Orden.ToString();
						P3_3_14.Text = DATOS.value[i].nroPregunta.ToString();
						T3_3_14.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3415")
					{
						B3_4_15.IsVisible = true;
						G3_4_15.IsVisible = true;
						R3_4_15.IsVisible = true;

						O3_4_15.Text = DATOS.value[i].Orden.ToString();
						P3_4_15.Text = DATOS.value[i].nroPregunta.ToString();
						T3_4_15.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3416")
					{
						B3_4_16.IsVisible = true;
						G3_4_16.IsVisible = true;
						R3_4_16.IsVisible = true;

						O3_4_16.Text = DATOS.value[i].Orden.ToString();
						P3_4_16.Text = DATOS.value[i].nroPregunta.ToString();
						T3_4_16.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3418")
					{
						B3_4_18.IsVisible = true;
						G3_4_18.IsVisible = true;
						R3_4_18.IsVisible = true;

						O3_4_18.Text = DATOS.value[i].Orden.ToString();
						P3_4_18.Text = DATOS.value[i].nroPregunta.ToString();
						T3_4_18.Text = DATOS.value[i].Pregunta;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "238")
					{
						hFin.IsVisible = true;
						R238.IsVisible = true;
					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "241")
					{
						B241.IsVisible = true;
						G241.IsVisible = true;

						// The "241" and "242" blocks show B and G and fill O, P and T. They then
						// reveal R and clear its Text, so a repeated row in the response resets
						// any earlier text in that field.
						O241.Text = DATOS.value[i].Orden.ToString();
						P241.Text = DATOS.value[i].nroPregunta.ToString();
						T241.Text = DATOS.value[i].Pregunta;

						R241.IsVisible = true;
						R241.Text = "";

					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "242")
					{
						B242.IsVisible = true;
						G242.IsVisible = true;

						O242.Text = DATOS.value[i].Orden.ToString();
						P242.Text = DATOS.value[i].nroPregunta.ToString();
						T242.Text = DATOS.value[i].Pregunta;

						R242.IsVisible = true;
						R242.Text = "";

					}

					if (DATOS.value[i].idTipo.ToString() + DATOS.value[i].idDimension.ToString() + DATOS.value[i].nroPregunta.ToString() == "3417")
					{
						B3_4_17.IsVisible = true;
						G3_4_17.IsVisible = true;
						R3_4_17.IsVisible = true;

						O3_4_17.Text = DATOS.value[i].Orden.ToString();
						P3_4_17.Text = DATOS.value[i].nroPregunta.ToString();
						T3_4_17.Text = DATOS.value[i].Pregunta;
					}

				}
			}
		}

		// This point is reached both when the body was empty and when every row was processed, so
		// the return value cannot tell those cases apart.
		return 1;
	}
}
