/*
 * Builds a page for creating or reviewing an incident-style record, and configures its pickers,
 * hints and visibility from the constructor arguments and the shared Variables state. The
 * parameterised constructor does all setup, and only when trx is "transacciones". It first
 * switches on the type to choose the form layout. When idcont is non-zero, it then loads an
 * existing record's header and detail rows and locks the fields according to the record's state.
 * Cargar_Encargados and the careers picker handler keep picker positions aligned with rows of
 * Empleados and Variables.TipoIncidencias.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Popup;
using Microsoft.Maui.Graphics.Platform;
using VelbeDex.Datos.Tablas;
using VelbeDex.Views.Carreras;
namespace VelbeDex.Views.Incidencias;

public partial class IncidenciasNuevasTabPage : ContentPage
{
    public List<Cnd_SubTipoIncidenciasCls> value { get; set; }
    SfPopup popupLayout;

    Model? model;

    /// <summary>
    /// The parameterless constructor only builds the model and the XAML components; it loads no
    /// data and selects no layout.
    /// </summary>
    public IncidenciasNuevasTabPage()
    {
        model = new Model();
        InitializeComponent();
        // The template field initializer runs before this constructor body, so template already
        // exists when its text colour is set.
        template.SetValue(TextCell.TextColorProperty, Colors.White);
    }
    /// <summary>
    /// Sets the popup to stay open and show a close button before opening it, so those settings
    /// apply when it appears.
    /// </summary>
    private void isOpenButton_Clicked(object sender, EventArgs e)
    {
        popupLayout.StaysOpen = true;
        popupLayout.ShowCloseButton = true;
        popupLayout.IsOpen = true;

    }//isOpenButton_Clicked


    void Button_Clicked(System.Object sender, System.EventArgs e)
    {
    }
    public byte[]? imageByteArray2 = null;
    public byte[]? imageByteArray3 = null;
    public byte[]? imageByteArray4 = null;
    public byte[]? imageByteArray5 = null;
    public byte[]? imageByteArray6 = null;
    public double startScale = 1;
    public double currentScale = 1;
    public double xOffset = 0;
    public double yOffset = 0;
    /// <summary>
    /// Only y has an explicit initializer here, though x also starts at 0 as a double field
    /// default.
    /// </summary>
    public double x, y = 0;
    /// <summary>
    /// Holds the selected career code; it is set by the careers picker and by the subtype branch of
    /// the constructor.
    /// </summary>
    public string area = "";
    public int LaClave;
    private ProgressBar _progressBar;
    public int tamano;
    public int ContadorImagen;
    public int Progreso;
    string? fName = null;
    public byte[]? byteRespuesta = null;

    public Cnd_IncidenciasHDDB? cnd_IncidenciasHDcrud;
    public Cnd_IncidenciasHD? cnd_IncidenciasHDdb;
    public Cnd_IncidenciasHD? Cabeza;

    public Cnd_IncidenciasDTDB? cnd_IncidenciasDTcrud;
    public Cnd_IncidenciasDT? cnd_IncidenciasDTdb;

    public Cnd_ParamCondo? v_cnd_ParamCondo;
    public Cnd_ParamCondoCRUD? v_Cnd_ParamCondoCRUD;

    public AdOrgani? v_Glb_Adorgani;
    public Glb_AdOrganiCRUD? v_Glb_Adorganicrud;

    /// <summary>
    /// Column 0 holds an employee id and column 1 the name; row n matches picker position n, as
    /// filled by Cargar_Encargados.
    /// </summary>
    private string[,] Empleados = new string[100, 100];

    public Picker picker = new Picker
    {
        Title = "",
        VerticalOptions = LayoutOptions.CenterAndExpand
    };

    public Cnd_TipoIncidenciasDB? Cnd_TipoIncidenciasCRUD;
    public Cnd_TipoIncidencias? Cnd_TipoIncidenciasdb;
    public string? opcion;
    public string? str_header;

    public Cnd_SubTipoIncidenciasDB? Cnd_SubTipoIncidenciasCRUD;
    public Cnd_SubTipoIncidencias? Cnd_SubTipoIncidenciasdb;

    /// <summary>
    /// Fills the assignee pickers with the employees of Variables.g_condo and selects the employee
    /// whose id equals index, turning that id into a picker position.
    /// </summary>
    public void Cargar_Encargados(int index)
    {
        v_Glb_Adorganicrud = new Glb_AdOrganiCRUD();
        var EncargadosResultado = v_Glb_Adorganicrud.Get_Empleados(Variables.g_condo);
        // Empleados is enlarged when there are more employees than it has rows, so every
        // employee gets a row.
        if (EncargadosResultado.Count() > Empleados.GetLength(0))
            Empleados = new string[EncargadosResultado.Count(), Empleados.GetLength(1)];
        for (int FilaEN = 0; FilaEN < EncargadosResultado.Count(); FilaEN++)
        {
            Empleados[FilaEN, 0] = EncargadosResultado.ElementAt(FilaEN).IDcont.ToString();
            Empleados[FilaEN, 1] = EncargadosResultado.ElementAt(FilaEN).NOMBRE;
            // Both pickers get the same names in the same order, so one position indexes
            // Empleados, picker and Encargados alike.
            picker.Items.Add(EncargadosResultado.ElementAt(FilaEN).NOMBRE);
            Encargados.Items.Add(EncargadosResultado.ElementAt(FilaEN).NOMBRE);
            // When the id matches, index is replaced by the row position, e.g. an id of 57 found
            // in row 3 selects position 3; Cargar_Encargados(-1) leaves -1, which selects nothing.
            if (Empleados[FilaEN, 0] == index.ToString())
            {
                index = FilaEN;
            }

        }
        Encargados.SelectedIndex = index;
    }

    /// <summary>
    /// Each item made by this template is an Image whose Source binds to the item's Picture
    /// property.
    /// </summary>
    private DataTemplate template = new DataTemplate(() =>
    {
        Image image = new Image();
        image.SetBinding(Image.SourceProperty, "Picture");
        return image;
    });
    /// <summary>
    /// Sets up the page for one record type, and for an existing record when idcont is non-zero;
    /// the estado, trx and idcont arguments decide which steps run.
    /// </summary>
    public IncidenciasNuevasTabPage(int r_idTipo = 0, int r_idSubTipo = 0, string r_Descrip_SubTipo = "", string estado="", string trx="", int idcont=0, int idincidencia=0)
    {
        model = new Model();
        InitializeComponent();
        
        // Any exception during setup is reported, and a failed lookup leaves the page partly
        // configured rather than stopping navigation.
        try
        {
            // An empty estado overrides the caller's type with 9998, so the switch below handles
            // the case matching that value instead of the requested type.
            if (estado == "")
            {
                r_idTipo = 9998;
            }

            // Unless trx is exactly "transacciones", none of the setup below runs and the page
            // keeps its XAML defaults.
            if (trx == "transacciones")
            {
                Descargar_Catalogos();
                btnTitulo.IsEnabled = false;
                // The type picks the layout: each case sets which pickers, date and photo buttons
                // show, plus opcion, which names the kind of record.
                switch (r_idTipo)
                {
                    case 0: /// INCIDENCIAS
                        opcion = "incidentes";
                        Cargar_Tipo_IncidenciasLocal(null, null);
                        lblFinalizacion.IsVisible = false;
                        dtFinalizacion.IsVisible = false;
                        lblFinalizacion.IsVisible = false;
                        btnFoto.IsVisible = true;
                        btnGaleria.IsVisible = true;
                        break;
                    case 9999: /// AYUDA
                        opcion = "incidentes";
                        Cargar_Privacidad(null, null);
                        Cargar_Tipo_IncidenciasLocalPicker(null, null);
                        PckTiposDeIncidencia.IsVisible = true;
                        PckSubTiposDeIncidencia.IsVisible = true;
                        lblFinalizacion.IsVisible = false;
                        dtFinalizacion.IsVisible = false;
                        lblFinalizacion.IsVisible = false;
                        btnFoto.IsVisible = true;
                        btnGaleria.IsVisible = true;
                        break;
                    case 903: /// SUBTIPOS
                        // The subtype branch takes its title and hints from the shared Variables
                        // state, not from the constructor arguments.
                        Title = Variables.r_Descrip_SubTipo;

                        switch (Variables.g_idsubtipo)
                        {
                            case 10:
                                ttitulo.Hint = "Sugerencia";
                                break;
                            case 20:
                                ttitulo.Hint = "Sugerencia";
                                tdescripcion.Hint = "Descripción";
                                break;
                            case 30:
                                ttitulo.Hint = "Lugar";
                                break;
                            case 40:
                                ttitulo.Hint = "Lugar";
                                break;
                            case 50:
                                // Subtype 50 depends on the person type: for type 2 area is set
                                // from the first three characters of the user's career code, so a
                                // code shorter than three characters throws and the outer catch
                                // reports it.
                                switch (Variables.g_tipoPerso)
                                {
                                case 1: // alumno
                                    break;
                                case 2: // docente
                                    area = Variables.g_crr_codigo.Substring(0, 3);
                                    break;
                                default: // adm, FECS, etc
                                    // The careers picker is filled only when the current condo
                                    // equals Variables.Universidad; otherwise only the title hint
                                    // changes.
                                    if (Variables.g_condo==Variables.Universidad)
                                     { 
                                        PckCarreras.IsVisible = true;    
                                        PckCarreras.IsEnabled = true;
                                        trx_Carreras d_trx_Carreras = new trx_Carreras();
                                        var Carreras1 = d_trx_Carreras.Traer_Carreras("select DISTINCT crr_codigo, crr_descripcion from tabla_carreras where nva_codigo = '03' and pns_codigo = crr_pensumactual order by crr_descripcion");

                                        List<frmCarreras.Cls_Carreras> Carreras = new List<frmCarreras.Cls_Carreras>();

                                        PckCarreras.Items.Clear();
                                        const int filaTodas = 0;
                                        // Row 0 is reserved for "Todas las carreras" with code
                                        // "999", so choosing the first picker entry sets area to
                                        // "999".
                                        Variables.TipoIncidencias[filaTodas, 0] = "999";
                                        Variables.TipoIncidencias[filaTodas, 1] = "Todas las carreras";
                                        PckCarreras.Items.Add("Todas las carreras");
                                        int b = 0;
                                        // The loop covers every career of the query; result row i
                                        // fills picker position i + 1, e.g. picking position 3
                                        // reads the code of result row 2.
                                        for (int i = 0; i < Carreras1.Count(); i++)
                                        {
                                            Variables.TipoIncidencias[i + 1, 0] = Carreras1.ElementAt(i).crr_codigo;
                                            Variables.TipoIncidencias[i + 1, 1] = Carreras1.ElementAt(i).crr_descripcion;
                                            PckCarreras.Items.Add(Carreras1.ElementAt(i).crr_descripcion);
                                            if (Variables.g_crr_codigo == Carreras1.ElementAt(i).crr_codigo)
                                            {
                                                // b records the position of the user's own career so
                                                // the picker starts on it; with no match it stays 0
                                                // and area keeps its earlier value.
                                                b = i + 1;
                                                area = Carreras1.ElementAt(i).crr_codigo;
                                            }

                                        }
                                        PckCarreras.SelectedIndex = b;
                                        // The handler is attached after the initial selection, so
                                        // setting SelectedIndex does not fire it and area is set
                                        // in the loop instead.
                                        PckCarreras.SelectedIndexChanged += myPickerCarrerasSelectedIndexChanged;
                                     }
                                     break;
                                }
                                ttitulo.Hint = "Titulo Aviso/Actividad";
                                break;
                            case 60:
                                ttitulo.Hint = "Nombre del Evento";
                                tdescripcion.Hint = "Descripción del Evento";
                                break;
                            case 70:
                                ttitulo.Hint = "Nombre del Curso";
                                tdescripcion.Hint = "Descripción del Curso";
                                break;
                        }
                        // The sender line is the current user's id followed by a space and their
                        // name.
                        Remitente.Text = Variables.g_idcont + " " + Variables.g_nombre;
                        opcion = "objetoperdido";
                        PckTiposDeIncidencia.IsVisible = false;
                        PckSubTiposDeIncidencia.IsVisible = false;
                        Privacidad.IsVisible = false;
                        lblFinalizacion.IsVisible = true;
                        lblFinalizacion.Text = "Fecha";
                        dtFinalizacion.IsEnabled = false;
                        titulo.Text = "";
                        txtDescripcion.Text = "";
                        btnFoto.IsVisible = true;
                        btnGaleria.IsVisible = true;
                        Cargar_Privacidad(null, null);
                        Cargar_Tipo_IncidenciasLocalPicker(null, null);
                        break;
                    // The lost-object layout matches the subtype layout, except that the title is
                    // fixed and no hints are changed.
                    case Variables.r_objetoperdido: /// OBJETOS PERDIDOS
                        Title = "Objeto Perdido";
                        opcion = "objetoperdido";
                        PckTiposDeIncidencia.IsVisible = false;
                        PckSubTiposDeIncidencia.IsVisible = false;
                        Privacidad.IsVisible = false;
                        lblFinalizacion.IsVisible = true;
                        lblFinalizacion.Text = "Fecha";
                        dtFinalizacion.IsEnabled = false;
                        titulo.Text = "";
                        txtDescripcion.Text = "";
                        btnFoto.IsVisible = true;
                        btnGaleria.IsVisible = true;
                        Cargar_Privacidad(null, null);
                        Cargar_Tipo_IncidenciasLocalPicker(null, null);
                        break;
                    case Variables.r_avisos: /// AVISOS
                        Title = "Aviso";
                        PckTiposDeIncidencia.IsVisible = false;
                        PckSubTiposDeIncidencia.IsVisible = false;
                        Privacidad.IsVisible = false;
                        lblFinalizacion.IsVisible = false;
                        dtFinalizacion.IsVisible = false;
                        btnFoto.IsVisible = false;
                        btnGaleria.IsVisible = true;
                        opcion = "aviso";
                        Cargar_Privacidad(null, null);
                        Cargar_Tipo_IncidenciasLocalPicker(null, null);
                        switch (Variables.g_tipoPerso)
                        {
                            case 1:
                                break;
                            case 2:
                                break;
                            default://case 3 -> Admin, DAFI y FECS
                                // Unlike the subtype branch, this one does not pre-select the
                                // user's career: the picker starts on "Todas las carreras" and
                                // area keeps its current value until the user picks.
                                if (Variables.g_condo == Variables.Universidad)
                                {
                                    PckCarreras.IsVisible = true;
                                    trx_Carreras d_trx_Carreras = new trx_Carreras();
                                    var Carreras1 = d_trx_Carreras.Traer_Carreras("select DISTINCT crr_codigo, crr_descripcion from tabla_carreras where nva_codigo = '03' and pns_codigo = crr_pensumactual order by crr_descripcion");

                                    List<frmCarreras.Cls_Carreras> Carreras = new List<frmCarreras.Cls_Carreras>();

                                    PckCarreras.Items.Clear();
                                    Variables.TipoIncidencias[0, 0] = "999";
                                    Variables.TipoIncidencias[0, 1] = "Todas las carreras";
                                    PckCarreras.Items.Add("Todas las carreras");
                                    // Same mapping as the subtype branch: result row i fills both
                                    // picker position i + 1 and TipoIncidencias row i + 1.
                                    for (int i = 0; i < Carreras1.Count(); i++)
                                    {
                                        Variables.TipoIncidencias[i + 1, 0] = Carreras1.ElementAt(i).crr_codigo;
                                        Variables.TipoIncidencias[i + 1, 1] = Carreras1.ElementAt(i).crr_descripcion;
                                        PckCarreras.Items.Add(Carreras1.ElementAt(i).crr_descripcion);
                                    }
                                    PckCarreras.SelectedIndex = 0;
                                    PckCarreras.SelectedIndexChanged += myPickerCarrerasSelectedIndexChanged;
                                }
                                break;
                        }
                        break;
                    // Transactions only set opcion and hand the layout to Mostrar_SubTipoLocal
                    // with the transactions type and title.
                    case Variables.r_transacciones: /// TRANSACCIONES
                        opcion = "transacciones";
                        Mostrar_SubTipoLocal(Variables.r_transacciones, "Transacciones");
                        break;
                    default:
                        btnTitulo.Text = r_Descrip_SubTipo;
                        lblTitulo.Text = Variables.r_Descrip_Tipo;
                        // Privacy options are rebuilt only when Roles has a first entry; otherwise
                        // Privacidad keeps its current items.
                        if (Variables.Roles[0, 0] != null)
                        {
                            Privacidad.Items.Clear();
                            int b = 0;
                            bool OnOff = true;
                            // The foreach is only a counter. A role name Roles[b, 1] is read on
                            // every other visited element, b advances one row per read, and the
                            // loop stops at the first null name or after 10 rows. For example,
                            // rows "A", "B", then null add two items.
                            foreach (var item in Variables.Roles)
                            {
                                if (OnOff == true)
                                {
                                    if (Variables.Roles[b, 1] == null)
                                        break;
                                    Privacidad.Items.Add(Variables.Roles[b, 1]);
                                    b++;
                                    OnOff = false;
                                    if (b == 10) break;
                                }
                                else OnOff = true;
                            }
                            // The saved privacy index is restored, but 0 is turned into -1, so the
                            // first entry shows as no selection; the handler is attached
                            // afterwards, so neither assignment fires it.
                            Privacidad.SelectedIndex = Variables.g_indicePrivacidad;
                            if (Privacidad.SelectedIndex == 0) Privacidad.SelectedIndex = -1;
                            Privacidad.SelectedIndexChanged += myPickerSelectedIndexChanged;
                            txtDescripcion.Text = Variables.g_comentarios;
                            dtFinalizacion.Date = Variables.g_fechaFinalizacion.Date;
                        }
                        break;
                }
                // A non-zero idcont means an existing record is shown. Its rows are read using
                // Variables.g_idIncidencia, g_condo and g_idcont, and ElementAt(0) throws when no
                // header row exists, which the outer catch reports.
                if (idcont != 0)
                {
                    Variables.r_esNuevo = false;
                    cnd_IncidenciasHDcrud = new Cnd_IncidenciasHDDB();
                    cnd_IncidenciasDTcrud = new Cnd_IncidenciasDTDB();
                    Cabeza = cnd_IncidenciasHDcrud.GetCnd_CabeceraHD(Variables.g_idIncidencia, Variables.g_condo, Variables.g_idcont);
                    var items = cnd_IncidenciasHDcrud.GetCnd_IncidenciasHDBis(Variables.g_idIncidencia, Variables.g_condo, Variables.g_idcont);
                    var items2 = cnd_IncidenciasDTcrud.GetCnd_IncidenciasDTBis(Variables.g_idIncidencia, Variables.g_condo, Variables.g_idcont);
                    btnTitulo.IsEnabled = false;
                    btnTitulo.TextColor = Colors.Black;
                    txtDescripcion.Text = items.ElementAt(0).str_aux1;
                    txtRespuesta.Text = items.ElementAt(0).str_aux4 ?? "";
                    Grabar.IsEnabled = true;
                    txtDescripcion.IsReadOnly = true;
                    Estados.IsVisible = true;
                   
                    // From state 2 upward the record is final: description, title, state and
                    // response become read-only, and Grabar is disabled so nothing can be saved.
                    if (items.ElementAt(0).Estado >= 2)
                    {
                        txtDescripcion.IsReadOnly = true;
                        titulo.IsReadOnly = true;
                        dtFinalizacion.IsVisible = false;
                        lblFinalizacion.IsVisible = false;
                        Estados.IsEnabled = false;
                        txtRespuesta.IsReadOnly = true;
                        Grabar.IsEnabled = false;
                        txtDescripcion.IsReadOnly = true;
                        txtRespuesta.IsVisible = true;
                        trespuesta.IsVisible = true;
                    }
                    Remitente.Text = items.ElementAt(0).str_aux2;
                    
                    
                        // Detail data is used when at least one detail row exists; with none the
                        // date resets to now and no assignee is selected.
                        if (items2.Count() > 0)
                        {
                            // The end date is parsed from the first detail row's FechaFin text
                            // with DateTime.Parse, so an unparseable value throws and is reported
                            // by the outer catch.
                            dtFinalizacion.Date = DateTime.Parse(items2.ElementAt(0).FechaFin);
                            // rIdRespon1 is an employee id, which Cargar_Encargados converts to
                            // the matching picker position.
                            Cargar_Encargados(items2.ElementAt(0).rIdRespon1);
                        }else
                        {

                            dtFinalizacion.Date = DateTime.Now;
                            Cargar_Encargados(-1);
                        }

                        Title = Variables.r_Descrip_SubTipo;
                        switch (Variables.g_idsubtipo)
                    {
                        case 10:
                            ttitulo.Hint = "Sugerencia";
                            break;
                        case 20:
                            ttitulo.Hint = "Nombre del Evento";
                            break;
                        case 30:
                            ttitulo.Hint = "Lugar";
                            break;
                        case 40:
                            ttitulo.Hint = "Lugar";
                            break;
                        case 50:
                            ttitulo.Hint = "Titulo Aviso/Actividad";
                            break;
                        case 60:
                            ttitulo.Hint = "Evento";
                            break;
                        case 70:
                            ttitulo.Hint = "Curso";
                            break;
                    }
                        titulo.Text = items.ElementAt(0).Titulo;
                    // Lost-object records hide the assignee picker and keep the date fixed.
                    if (items.ElementAt(0).IdTipo == Variables.r_objetoperdido) // objetos perdidos
                    {
                        dtFinalizacion.IsEnabled = false;
                        Encargados.IsVisible = false;
                    }
                    
                    lblestado.IsVisible = true;
                    Estados.IsVisible = true;
                    // The order of these items fixes their positions, so SelectedIndex 2
                    // preselects "Responder".
                    Estados.Items.Add("Aprobar");
                    Estados.Items.Add("Anular");
                    Estados.Items.Add("Responder");
                    Estados.SelectedIndex = 2;
                    Privacidad.IsVisible = false;
                    // The record's public flag is copied into the shared Variables state just
                    // before Cargar_Privacidad runs.
                    Variables.g_publico = items.ElementAt(0).Publico;
                    Cargar_Privacidad(null, null);
                    // Person type 1 cannot change state or save; types 2 and 3 keep the controls
                    // as set above; any other type may not reassign the record.
                    switch (Variables.g_tipoPerso)
                    {
                        case 1:
                            lblestado.IsVisible = false;
                            Estados.IsVisible = false;
                            Grabar.IsVisible = false;
                            break;
                        case 2:
                            break;
                        case 3:
                            break;
                        default:
                            Encargados.IsEnabled = false;
                            picker.IsEnabled = false;
                            break;
                    }
                    // Only the second image is displayed, in FileImage01; each non-null image is
                    // also copied into Variables.g_test to g_test5, and a null image leaves that
                    // global's earlier value in place.
                    imageByteArray2 = items.ElementAt(0).Imagen2;
                    ImageSource? imageSource = null;
                    if (imageByteArray2 != null)
                    {
                        MemoryStream memStream = new MemoryStream(imageByteArray2);
                        imageSource = ImageSource.FromStream(() => memStream);
                        Image _myImage = new Image();
                        _myImage.Source = imageSource;

                        FileImage01.Source = ImageSource.FromStream(() => memStream);
                        Variables.g_test = imageByteArray2;
                    }
                    imageByteArray3 = items.ElementAt(0).Imagen3;
                    if (imageByteArray3 != null)
                    {
                        Variables.g_test2 = imageByteArray3;
                    }
                    imageByteArray4 = items.ElementAt(0).Imagen4;
                    if (imageByteArray4 != null)
                    {
                        Variables.g_test3 = imageByteArray4;
                    }
                    imageByteArray5 = items.ElementAt(0).Imagen5;
                    if (imageByteArray5 != null)
                    {
                        Variables.g_test4 = imageByteArray5;
                    }
                    imageByteArray6 = items.ElementAt(0).Imagen6;
                    if (imageByteArray6 != null)
                    {
                       Variables.g_test5 = imageByteArray6;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // The constructor cannot await, so the error alert is queued on the page's dispatcher
            // and appears after construction returns.
            Dispatcher.Dispatch(async () => await DisplayAlert("Sistema", ex.Message, "Ok"));
        }
    }

    /// <summary>
    /// Maps the chosen picker position to the same row of Variables.TipoIncidencias, e.g. position
    /// 0 gives "999" and position 3 gives the code of the third career; a cleared picker (-1)
    /// leaves area unchanged.
    /// </summary>
    public void myPickerCarrerasSelectedIndexChanged(object sender, EventArgs e)
    {
        int selectedIndex = PckCarreras.SelectedIndex;

        if (selectedIndex != -1)
        {
            area = Variables.TipoIncidencias[selectedIndex, 0];
        }
    }
         

}
