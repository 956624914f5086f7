/*
 * A course-scheduling page for one student's semester. The constructor loads the student's data
 * and offering, blocking until loading ends, then either shows the finished app schedule or offers
 * to recover a saved draft. mostrarProgramadas copies each loaded row into the selected list and
 * counts bimodular rows twice on the Materias badge. Payment values from the caller are kept in
 * fields for the summary page. Pagos_Result holds payment figures as strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VelbeDex.Datos.Tablas;
using Controls.UserDialogs.Maui;
using Newtonsoft.Json;
using Syncfusion.Maui.DataGrid;

namespace VelbeDex.Views.Programacion;

public partial class frmProgramacion : ContentPage
{
#pragma warning disable CS0169
	/// <summary>
	/// Read once when the page is built, so a later change to Variables.paramSemestre.materias does
	/// not reach this page.
	/// </summary>
	public int EspacioxSemestre = Variables.paramSemestre.materias ;
	public bool yaProgramadoApp=false;
	public bool yaConfirmada=false;
	private bool BimodularModAnterior;
	private const int EspacioxModulo = 2;
	private int TotalMaterias=0;
	
	ObservableCollection<fa_Cartelera> oferta = new ObservableCollection<fa_Cartelera>();
	ODataAlumnosCartelera de = new ODataAlumnosCartelera();

	private bool m0_0N = false;
	private bool m0_1N = false;
	private bool m0_2N = false;
	private bool m0_1B = false;
	private bool m0_2B = false;
	
	private bool m1_0N = false;
	private bool m1_1N = false;
	private bool m1_2N = false;
	private bool m1_1B = false;
	private bool m1_2B = false;	

  private int m0Nor=0;
		private int m0Bim=0;
		private int m1Nor=0;
		private int m1Bim=0;
		private int m2Nor=0;
		private int m2Bim=0;
		private int m3Nor=0;
		private int m3Bim=0;
		private int m4Nor=0;
		private int m4Bim=0;
		private int m5Nor=0;
		private int m5Bim=0;
		private int m6Nor=0;
		private int m6Bim=0;
    private int m11=0;
    private int m12=0;
    private int m2=0;
    private int m3=0;
    private int m4=0;
    private int m5=0;
    public int CantidadElectivas=0;
    public int matsAProgramar = Variables.paramSemestre.materias;
    private bool bi0=false;
    private bool bi1 = false;
    private bool bi2 = false;
    private bool bi3 = false;
    private bool bi4 = false;
    private bool bi5 = false;
    private string[] oblg = new string[39];
    private string[] ingles = new string[3];
    ObservableCollection<fa_CarteleraBIS> elg = new ObservableCollection<fa_CarteleraBIS>();
	ObservableCollection<fa_CarteleraBIS> elgBis = new ObservableCollection<fa_CarteleraBIS>();
	public int Cuotas;
	public decimal Costo;
	public decimal Descuento;
	public string Tccp_Codigo;
	public int deudaMinima = 0;
	public string _semestre;
	public int matYaConfirmada = 0;
	
	public const string _confirmada = "CONFIRMADA";
	public const string _sinconfirmar = "SIN CONFIRMAR";
	public const string _ofertada = "OFERTADA";

	public int SinConfirmar = 0;
	
	/// <summary>
	/// Marks the parameterless constructor as the one dependency injection uses; it only builds the
	/// controls and loads no data.
	/// </summary>
	[Microsoft.Extensions.DependencyInjection.ActivatorUtilitiesConstructor]
	public frmProgramacion()
	{
		InitializeComponent();			
	}

	/// <summary>
	/// Every parameter has a default, so a caller can pass only the ones it needs; the payment
	/// values are kept for the summary page opened by yaProgramadoxApp.
	/// </summary>
	public frmProgramacion(int nroCuotas = 0, decimal costoMateria = 0, string tccp_codigo = "", decimal descuento = 0, string crr = "", int deudaminima = 0, string semestre="")
	{
		InitializeComponent();
		// g_salir asks this page to leave when it shows again; one left by another screen (a
		// survey's exit) is not for it.
		Variables.g_salir = false;
		this._semestre = semestre;
		this.crearTablaProgramacion();
		Cuotas = nroCuotas;
		Costo = costoMateria;
		Tccp_Codigo = tccp_codigo;
		Descuento = descuento;
		deudaMinima = deudaminima;
		
		// Starts the unconfirmed counter at zero before any row is loaded.
		bgSinConfirmar.Text = "0";
		// Outside student mode the student's data comes from the first row of the local Temporal
		// table; if that table is empty the globals keep their old values.
		if ( Variables.g_StudentMode!= true )
		{
			var
				cnd_organiza = new Glb_AdOrganiCRUD();
			IEnumerable< VelbeDex.Datos.Tablas.Temporal >
				x = cnd_organiza.Get_Temporal();
			if (x.Count() != 0) //Se cargan los datos del alumno
			{
				Variables.g_nombre = x.ElementAt(0).NOMBRE;
				Variables.g_condo = x.ElementAt(0).idCondominio;
				Variables.g_idcont = x.ElementAt(0).IDcont;
				Variables.g_alm_registro = x.ElementAt(0).alm_registro;
				Variables.g_tipouser = x.ElementAt(0).IDcont;
				Variables.g_torre = x.ElementAt(0).idTorre;
				Variables.g_piso = x.ElementAt(0).Piso;
				Variables.g_dpto = x.ElementAt(0).Depto;
				Variables.g_email = x.ElementAt(0).Email;
				Variables.g_nombreCondominio = x.ElementAt(0).NombreCondominio;
				Variables.g_nombreTorre = x.ElementAt(0).NombreTorre;
				Variables.g_crr_descripcion = x.ElementAt(0).crr_descripcion;
				Variables.g_crr_codigo = x.ElementAt(0).crr_codigo;
				Variables.g_pns_codigo = x.ElementAt(0).pns_codigo;
				Variables.g_mdl_codigo = x.ElementAt(0).mdl_codigo;
				Variables.g_tipoPerso =	x.ElementAt(0).Tperso;
				Variables.g_tipoPerso =	x.ElementAt(0).Tperso;
				Variables.g_Dias_Avisos =	x.ElementAt(0).CantidadDiasNotificaciones;
				Variables.g_Duracion_Consultas =	x.ElementAt(0).DuracionCita;
				Variables.g_Cantidad_Consultas =	x.ElementAt(0).CantidadConsultas;
				Variables.g_agd_codigo = x.ElementAt(0).agd_codigo;
			}
		}
		// For example, a registro of 1234 gives the title "Programación (1234)".
		Title = "Programación (" + Variables.g_alm_registro + ")";
		
		// Wait blocks the constructor until loading ends, so the yaProgramadoApp check and the
		// grid setup below see the loaded state.
		Task<int> cargaProg = Task.Run(() => { return CargarProgramacion(crr); });
		cargaProg.Wait();

		// Once the app schedule is finished, the grid is hidden and the user chooses to view the
		// summary or leave.
		if (yaProgramadoApp)
		{
			sfGrid.IsVisible = false;
			yaProgramadoxApp();
		}


	  // Groups the offering by module code; the caption shows the key and the row count, such as
	  // "Mód:1  Materias: 4".
	  sfGrid.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "mdu_codigo" });
    sfGrid.AllowGroupExpandCollapse = true;
    sfGrid.GroupCaptionTextFormat = "Mód:{Key}  Materias: {ItemsCount}";


		CargarObligatorias();
		CargarIngles();


		UserDialogs.Instance.HideHud();
		// yaProgramadoxApp is async void and returns at its first await while its alert is open,
		// so this reset runs first and a later "Salir" answer can still set the flag to true.
		Variables.mostrarYaProgramadasApp = false;
		Preguntar();
	}


	/// <summary>
	/// On "Mostrar", elg.ElementAt(0) needs programarAnteriores to have added at least one row, and
	/// int.Parse needs the Materias badge to hold a number.
	/// </summary>
	public async void yaProgramadoxApp()
    {
        if (await DisplayAlert("PROGRAMACION FINALIZADA", "Usted ya realizó su programación por la App. Favor dirigirse a SAE para CONFIRMAR sus materias.", "Mostrar", "Salir"))
        {
	        programarAnteriores();
	        // Sorting by module code lets the summary list the subjects module by module.
	        elg = new ObservableCollection<fa_CarteleraBIS>(elg.OrderBy(i => i.mdu_codigo));
	        Variables.elge = elg;
	        await Application.Current.MainPage.Navigation.PushModalAsync(new frmResumen0(elg.ElementAt(0).sem_codigo, Cuotas, Costo, int.Parse(Materias.BadgeText), Descuento, Tccp_Codigo, 1));

        }
        else 
        {
	        Variables.mostrarYaProgramadasApp = true;
	        mostrarProgramadas();
        }

    }

    public async void Preguntar()
    {
	    // A finished app schedule is handled by yaProgramadoxApp, so no draft is offered.
	    if (yaProgramadoApp == true) return;
	    
	    var cnd_documentos = new Cnd_DocumentosCRUD();

	    // Saved subjects mean an earlier unfinished draft; "Borrar" empties ProgramacionTmp so the
	    // draft is not offered again.
	    if (cnd_documentos.Get_Materias().Count() > 0)
	    {
		    if (await DisplayAlert("PROGRAMACION", "¿Desea recuperar la última programación realizada? ", "Recuperar", "Borrar"))
		    {
			    Variables.mostrarYaProgramadasApp = true;

			    programarAnteriores();
			    
		    }
		    else
		    {
			    Cnd_DocumentosCRUD cnd_documentosDummy = new Cnd_DocumentosCRUD();
			    cnd_documentosDummy.EjecutarComando_Cnd_Documentos("delete from ProgramacionTmp");
		    }
		    
	    }
    }

    /// <summary>
    /// For each loaded row, adds a copy to elg, raises the subject count and tags rows that were
    /// scheduled through the app.
    /// </summary>
    public void mostrarProgramadas()
    {
	    for (int i = 0; i < de.value.Count(); i++)
	      {
		      // Row_ is 1-based and follows the list length, so with three rows already in elg the
		      // new row gets 4.
		      int r = elg.Count + 1;

		      elg.Add(new fa_CarteleraBIS()
		        {
			        mdu_codigo = de.value[i].mdu_codigo,
			        Row_ = r,
			        alm_registro = de.value[i].alm_registro,
			        mat_codigo = de.value[i].mat_codigo,
			        columna1 = de.value[i].columna1,
			        sem_codigo = de.value[i].sem_codigo,
			        grp_grupo = de.value[i].grp_grupo,
			        Bimodular = de.value[i].bimodular,
			        tur_descripcion = de.value[i].tur_descripcion,
			        tur_horario = de.value[i].tur_horario,
			        grp_topeinscritos = de.value[i].grp_topeinscritos,
			        grp_nroinscritos = de.value[i].grp_nroinscritos,
			        electiva = de.value[i].electiva,
			        estado = de.value[i].estado,
			        cant_elec = de.value[i].cant_elec,
			        mdu_fchInicio = de.value[i].mdu_fchinicio.ToString(),
			        mdu_fchFinal = de.value[i].mdu_fchfinal.ToString(),
			        mat_equivalente = de.value[i].mat_equivalente,
			        cod_equivalente = de.value[i].cod_equivalente
		        }

		      );

		      // An empty badge counts as zero, so int.Parse does not fail on the first row.
		      if (Materias.BadgeText == "") Materias.BadgeText = "0";
		      // A "(Bi)" row adds two subjects and any other row adds one; one normal row and one
		      // bimodular row leave the badge at 3.
		      if (de.value[i].bimodular == "(Bi)")
			      Materias.BadgeText = (int.Parse(Materias.BadgeText) + 2).ToString();
		      else Materias.BadgeText = (int.Parse(Materias.BadgeText) + 1).ToString();
		      
		      bgConfirmadas.Text = Materias.BadgeText;

		      // Only rows with programadoApp equal to 1 get the "X" tag.
		      if (de.value[i].programadoApp == 1)
				  Tag(de.value[i].sem_codigo, de.value[i].mdu_codigo, de.value[i].mat_codigo, de.value[i].grp_grupo,
					  de.value[i].tur_horario, de.value[i].mdl_codigo, "X");

		      // Rebinds and refreshes the grid on every pass, so it is redrawn once per loaded
		      // row.
		      sfGrid.ItemsSource = oferta;
		      sfGrid.Refresh();
	      }
    }



    
    
    
    
    
	/// <summary>
	/// Every payment figure, even a count, is kept as a string, so a caller must parse it before
	/// doing arithmetic.
	/// </summary>
	public class Pagos_Result
	{
		public string currentDeuda { get; set; }
		public string canCuotasAnticipadas { get; set; }
		public string isBono { get; set; }
		public string costoCredito { get; set; }
		public string costoCreditoTotalAlumno { get; set; }
		public string canAsig { get; set; }

	}
	
}
