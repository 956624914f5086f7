/*
 * Fills the new-incident page's pickers and lists from the condo's catalogs: privacy scopes,
 * incident types and their subtypes. Descargar_Catalogos copies the server's catalogs into the
 * local SQLite tables once per condo, and the local loaders then read those tables. The picker
 * loaders copy each entry into a row of a shared two-column array in Variables (id, description),
 * so a picker index is also the array row. They then write the user's choice back into Variables
 * fields such as r_idTipo, g_idsubtipo and g_indicePrivacidad. Choosing a type refills the subtype
 * picker, so types must be loaded first. The list-based loaders instead replace the page Content
 * with a ListView.
 */
using VelbeDex.Datos.Tablas;
using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.Buttons;
using System.IO;
using System.Net.Http.Headers;
using System.Net.Mime;
using System.Runtime;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VelbeDex.Views.Incidencias;
public partial class IncidenciasNuevasTabPage : ContentPage
{
    /// <summary>
    /// Fills the privacy picker from the condo's roles and mirrors each one into Variables.Roles,
    /// with the abbreviation in column 0 and the description in column 1, at the same index as the
    /// picker item. The role whose abbreviation equals Variables.g_publico is preselected. The
    /// change handler is attached only after that preselection, so the initial choice does not
    /// reach g_indicePrivacidad through the handler.
    /// </summary>
    public void Cargar_Privacidad(Object sender, EventArgs args)
    {
        v_Cnd_ParamCondoCRUD = new Cnd_ParamCondoCRUD();
        var _roles = v_Cnd_ParamCondoCRUD.Get_Rol("Rol", Variables.g_condo);
        for (int i = 0; i < _roles.Count(); i++)
        {
            Variables.Roles[i, 0] = _roles.ElementAt(i).Abreviatura.ToString();
            Variables.Roles[i, 1] = _roles.ElementAt(i).Descripcion;
            Privacidad.Items.Add(_roles.ElementAt(i).Descripcion);

            // If several roles match g_publico, the last one stays selected, because each match
            // overwrites SelectedIndex.
            if (Variables.Roles[i, 0] == Variables.g_publico)
            {
                Privacidad.SelectedIndex = i;
            }
        }
        Privacidad.SelectedIndexChanged += new EventHandler(myPickerSelectedIndexChanged);
    }

    public void myPickerSelectedIndexChanged(object sender, EventArgs e)
    {
        Variables.g_indicePrivacidad = Privacidad.SelectedIndex;
    }


    /// <summary>
    /// The condo's incident types, their classifications and its privacy scopes are the server's
    /// (Cnd_TipoIncidenciasOData, Cnd_SubTipoIncidenciasOData, Cnd_ParamCondoOData): they are copied
    /// once, while there is internet, into the local tables that the pickers read. A failed read
    /// leaves the local tables as they were.
    /// </summary>
    public void Descargar_Catalogos()
    {
        try
        {
            var db = new SQLite.SQLiteConnection(Variables.g_pathMaster, storeDateTimeAsTicks: true);
            // Only the incident-type table is checked for this condo. If types are already stored
            // locally, subtypes and roles are not downloaded again either.
            if (new VelbeDex.Utiles.Tareas().internetActive() && !db.Table<Cnd_TipoIncidencias>().Any(t => t.idCondo == Variables.g_condo))
            {
                var cliente = new HttpClient { BaseAddress = new Uri(Variables.IPOdata) };
                cliente.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // All three reads finish before the first insert. A failure while reading
                // therefore jumps to the catch with nothing written.
                var tipos = Leer_OData<Cnd_TipoIncidencias>(cliente, "Cnd_TipoIncidenciasOData?$filter=idCondo eq " + Variables.g_condo);
                var subTipos = Leer_OData<VelbeDex.Cnd_SubTipoIncidencias>(cliente, "Cnd_SubTipoIncidenciasOData?$filter=idCondo eq " + Variables.g_condo);
                var roles = Leer_OData<Cnd_ParamCondo>(cliente, "Cnd_ParamCondoOData?$filter=IdCondominio eq " + Variables.g_condo);
                db.InsertAll(tipos);
                db.InsertAll(subTipos);
                db.InsertAll(roles);
            }
            db.Close();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Blocks on the request, parses the body as an OData envelope and converts its "value" array
    /// to a list of T. If the body has no "value" member, the conversion throws, and
    /// Descargar_Catalogos catches the exception.
    /// </summary>
    static List<T> Leer_OData<T>(HttpClient cliente, string consulta) =>
        JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(cliente.GetStringAsync(consulta).Result)["value"].ToObject<List<T>>();

    /// <summary>
    /// Rebuilds the type picker from the local table and keeps Variables.TipoIncidencias row i in
    /// step with picker item i. For example, the third item shown is the idTipo stored in row 2.
    /// </summary>
    public void Cargar_Tipo_IncidenciasLocalPicker(Object sender, EventArgs args)
    {
        Cnd_TipoIncidenciasCRUD = new Cnd_TipoIncidenciasDB();
        var _tipoIncidencias = Cnd_TipoIncidenciasCRUD.GetCnd_TipoIncidencias();
        List<Cnd_TipoIncidenciasCls> _listaTipo = new List<Cnd_TipoIncidenciasCls>();
        PckTiposDeIncidencia.Items.Clear();

        for (int i = 0; i < _tipoIncidencias.Count(); i++)
        {
            Variables.TipoIncidencias[i, 0] = _tipoIncidencias.ElementAt(i).idTipo.ToString();
            Variables.TipoIncidencias[i, 1] = _tipoIncidencias.ElementAt(i).Descrip_Tipo;
            PckTiposDeIncidencia.Items.Add(_tipoIncidencias.ElementAt(i).Descrip_Tipo);
        }

        PckTiposDeIncidencia.SelectedIndexChanged += new EventHandler(myPickerTipoIncidenciasSelectedIndexChanged);
    }
    /// <summary>
    /// Handles a type choice: it refills the subtype picker with that type's subtypes for the
    /// current condo and records the type's id and description in Variables.
    /// </summary>
    public void myPickerTipoIncidenciasSelectedIndexChanged(object sender, EventArgs e)
    {
        PckSubTiposDeIncidencia.Items.Clear();
        Variables.g_indicePrivacidad = Privacidad.SelectedIndex;

        Cnd_SubTipoIncidenciasCRUD = new Cnd_SubTipoIncidenciasDB();

        var tipos = PckTiposDeIncidencia.SelectedIndex;
        // Clearing the picker gives SelectedIndex -1, which means nothing is chosen, so nothing is
        // recorded.
        if (tipos < 0) return;
        var idTipo = Convert.ToInt16(Variables.TipoIncidencias[tipos, 0]);
        Variables.r_idTipo = idTipo;
        Variables.r_Descrip_Tipo = Variables.TipoIncidencias[tipos, 1];

        var _subTipoIncidencias = Cnd_SubTipoIncidenciasCRUD.GetCnd_SubTipoIncidencias(idTipo, Variables.g_condo);
        List<Cnd_SubTipoIncidenciasCls> _listaSubTipo = new List<Cnd_SubTipoIncidenciasCls>();

        for (int i = 0; i < _subTipoIncidencias.Count(); i++)
        {
            // Items.Count is used as the row so that array rows stay aligned with picker items
            // even when rows are skipped. For example, if three subtypes come back and the second
            // has another idTipo, the first and third go to rows 0 and 1.
            if (_subTipoIncidencias.ElementAt(i).idTipo == idTipo)
            {
                Variables.SubTipoIncidencias[PckSubTiposDeIncidencia.Items.Count, 0] = _subTipoIncidencias.ElementAt(i).idSubTipo.ToString();
                Variables.SubTipoIncidencias[PckSubTiposDeIncidencia.Items.Count, 1] = _subTipoIncidencias.ElementAt(i).Descrip_SubTipo;
                PckSubTiposDeIncidencia.Items.Add(_subTipoIncidencias.ElementAt(i).Descrip_SubTipo);
            }
        }
        PckSubTiposDeIncidencia.SelectedIndexChanged += new EventHandler(myPickerSubTipoIncidenciasSelectedIndexChanged);
    }
    public void myPickerSubTipoIncidenciasSelectedIndexChanged(object sender, EventArgs e)
    {
        var subTipos = PckSubTiposDeIncidencia.SelectedIndex;
        if (subTipos < 0) return;
        // The picker index is used directly as the row of Variables.SubTipoIncidencias, the table
        // filled in the same loop. The save takes the subtype from g_idsubtipo.
        Variables.r_idSubTipo = Convert.ToInt16(Variables.SubTipoIncidencias[subTipos, 0]);
        // Both r_idSubTipo and g_idsubtipo end up holding the same id.
        Variables.r_Descrip_SubTipo = Variables.SubTipoIncidencias[subTipos, 1];
        Variables.g_idsubtipo = Variables.r_idSubTipo;
    }

    /// <summary>
    /// Builds a ListView of incident types, filtered by the page's opcion against the threshold
    /// Variables.r_transacciones. Types below the threshold are listed for "incidentes", and types
    /// at or above it for "transacciones". Any other opcion lists nothing and leaves str_header
    /// unchanged.
    /// </summary>
    public void Cargar_Tipo_IncidenciasLocal(Object sender, EventArgs args)
    {
        Cnd_TipoIncidenciasCRUD = new Cnd_TipoIncidenciasDB();
        var tipoIncidencia = Cnd_TipoIncidenciasCRUD.GetCnd_TipoIncidencias();
        List<Cnd_TipoIncidenciasCls> _listaTipoLocal = new List<Cnd_TipoIncidenciasCls>();
        PckTiposDeIncidencia.Items.Clear();

        for (int i = 0; i < tipoIncidencia.Count(); i++)
        {
            switch (opcion)
            {
                case "incidentes":
                    str_header = "Detalle de Solicitudes";
                    if (tipoIncidencia.ElementAt(i).idTipo < Variables.r_transacciones)
                    {
                        Cnd_TipoIncidenciasCls unaTipo = new Cnd_TipoIncidenciasCls
                        {
                            Descrip_Tipo = tipoIncidencia.ElementAt(i).Descrip_Tipo,
                            idTipo = tipoIncidencia.ElementAt(i).idTipo,
                        };
                        _listaTipoLocal.Add(unaTipo);
                    }
                    // The picker receives every type, whatever its idTipo. Only the ListView is
                    // filtered.
                    PckTiposDeIncidencia.Items.Add(tipoIncidencia.ElementAt(i).Descrip_Tipo);
                    break;
                case "transacciones":
                    str_header = "Operaciones";
                    if (tipoIncidencia.ElementAt(i).idTipo >= Variables.r_transacciones)
                    {
                        Cnd_TipoIncidenciasCls unaTipo = new Cnd_TipoIncidenciasCls
                        {
                            Descrip_Tipo = tipoIncidencia.ElementAt(i).Descrip_Tipo,
                            idTipo = tipoIncidencia.ElementAt(i).idTipo,
                        };
                        _listaTipoLocal.Add(unaTipo);
                    }
                    break;
                default:
                    break;
            }


        }
        // The description text and the end date are copied into Variables before Content is
        // replaced, because the controls that hold them leave the screen.
        Variables.g_comentarios = txtDescripcion.Text;
        Variables.g_fechaFinalizacion = dtFinalizacion.Date.Value;

        var cell = new DataTemplate(typeof(TextCell));
        cell.SetBinding(TextCell.TextProperty, "Descrip_Tipo");
        var SublistView = new ListView { Header = str_header, ItemsSource = _listaTipoLocal, ItemTemplate = cell };
        SublistView.ItemSelected += async (sender, e) =>
        {
            var mensaje = SublistView.SelectedItem as Cnd_TipoIncidenciasCls;
            Variables.r_idTipo = mensaje.idTipo;
            Variables.r_Descrip_Tipo = mensaje.Descrip_Tipo;
        };
        // Replacing Content swaps out the whole page layout for this list.
        Content = SublistView;
    }
    /// <summary>
    /// p_subTipo is compared with each row's idTipo, so it carries a type id. The method lists that
    /// type's subtypes for the current condo. Choosing one stores type and subtype in Variables and
    /// opens a new modal page for it.
    /// </summary>
    public async void Mostrar_SubTipoLocal(int p_subTipo, string p_descrip_tipo)
    {
        Cnd_SubTipoIncidenciasCRUD = new Cnd_SubTipoIncidenciasDB();
        var subTipoIncidencia = Cnd_SubTipoIncidenciasCRUD.GetCnd_SubTipoIncidencias(p_subTipo, Variables.g_condo);
        List<Cnd_SubTipoIncidenciasCls> unaLista = new List<Cnd_SubTipoIncidenciasCls>();

        for (int i = 0; i < subTipoIncidencia.Count(); i++)
        {
            if (subTipoIncidencia.ElementAt(i).idTipo == p_subTipo)
            {
                Cnd_SubTipoIncidenciasCls unaDescrip = new Cnd_SubTipoIncidenciasCls
                {
                    Clave = subTipoIncidencia.ElementAt(i).Clave,
                    Descrip_SubTipo = subTipoIncidencia.ElementAt(i).Descrip_SubTipo,
                    idSubTipo = subTipoIncidencia.ElementAt(i).idSubTipo,
                    idTipo = subTipoIncidencia.ElementAt(i).idTipo,
                    idCondo = subTipoIncidencia.ElementAt(i).idCondo
                };
                unaLista.Add(unaDescrip);
            }
        }

        var cell = new DataTemplate(typeof(TextCell));
        cell.SetBinding(TextCell.TextProperty, "Descrip_SubTipo");
        var SublistView = new ListView { Header = "Detalle de Solicitudes", ItemsSource = unaLista, ItemTemplate = cell};
        SublistView.ItemSelected += async (sender, e) =>
        {
            var mensaje = SublistView.SelectedItem as Cnd_SubTipoIncidenciasCls;
            Variables.r_idTipo = mensaje.idTipo;
            Variables.r_Descrip_Tipo = p_descrip_tipo;
            Variables.r_idSubTipo = mensaje.idSubTipo;
            Variables.r_Descrip_SubTipo = mensaje.Descrip_SubTipo;
            // A subtype of type 200 opens the page with the "transacciones" option, and all other
            // subtypes open it without that option.
            if (mensaje.idTipo == 200)
            {
                await Navigation.PushModalAsync(new IncidenciasNuevasTabPage(mensaje.idTipo, mensaje.idSubTipo, mensaje.Descrip_SubTipo, "","transacciones"));
            }
            else
            {
                await Navigation.PushModalAsync(new IncidenciasNuevasTabPage(mensaje.idTipo, mensaje.idSubTipo, mensaje.Descrip_SubTipo, ""));
            }

        };
        Content = SublistView;
    }
    public void btnTitulo_OnClicked(object sender, EventArgs args)
    {
        // Cargar_Tipo_IncidenciasLocal does not read its sender or args, so null is passed for
        // both.
        Cargar_Tipo_IncidenciasLocal(null, null);
        Grabar.IsVisible = true;
    }

    void TipoIncidencias_OnSelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Reads every incident type from the server, sorted by description, with no condo filter, and
    /// shows the types as a ListView in place of the page Content.
    /// </summary>
    public async void Cargar_Tipo_Incidencias(Object sender, EventArgs args)
    {
        string uri = Variables.IPOdata;
        var clienteTipos = new HttpClient();
        clienteTipos.BaseAddress = new Uri(uri);
        clienteTipos.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        string urlparameters = "Cnd_TipoIncidenciasOData?$orderby=Descrip_Tipo asc ";
        HttpResponseMessage response1 = await clienteTipos.GetAsync(urlparameters);
        // A failed status, or a body with no value list, returns before Content is touched, so the
        // current layout stays.
        if (!response1.IsSuccessStatusCode) return;
        string contenido1 = response1.Content.ReadAsStringAsync().Result;
        var tiposIncidencia = JsonConvert.DeserializeObject<ODataTipoIncidencias>(contenido1);
        if (tiposIncidencia == null || tiposIncidencia.value == null) return;
        List<Cnd_TipoIncidenciasCls> _listaTipo = new List<Cnd_TipoIncidenciasCls>();
        for (int i = 0; i < tiposIncidencia.value.Count; i++)
        {
            Cnd_TipoIncidenciasCls unaTipo = new Cnd_TipoIncidenciasCls
            {
                Descrip_Tipo = tiposIncidencia.value[i].Descrip_Tipo,
                idTipo = tiposIncidencia.value[i].idTipo,
            };
            _listaTipo.Add(unaTipo);
        }
        var cell = new DataTemplate(typeof(TextCell));
        cell.SetBinding(TextCell.TextProperty, "Descrip_Tipo");
        var SublistView = new ListView { Header = "Detalle de Solicitudes", ItemsSource = _listaTipo, ItemTemplate = cell };
        // Choosing a type only records its id and description in Variables. The view is not
        // changed.
        SublistView.ItemSelected += async (sender, e) =>
        {
            var mensaje = SublistView.SelectedItem as Cnd_TipoIncidenciasCls;
            Variables.r_idTipo = mensaje.idTipo;
            Variables.r_Descrip_Tipo = mensaje.Descrip_Tipo;
        };
        Content = SublistView;
    }
    public static string GetRandomString()
    {
        // GetRandomFileName returns eight characters, a period and three characters. Removing the
        // period leaves an 11-character string.
        return System.IO.Path.GetRandomFileName().Replace(".", ""); // Remove period.
    }
    public async void getresult(Object sender, EventArgs args)
    {
        HttpClient httpClient = new HttpClient();
        // The request path is built as rutaServidor followed by "RestApi/api/" and then
        // "Cnd_IncidenciasHD/".
        httpClient.BaseAddress = new Uri(VelbeDex.Utiles.Variables.rutaServidor + "RestApi/api/");
        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        var _urlparameters = "Cnd_IncidenciasHD/";
        HttpResponseMessage response = await httpClient.GetAsync(_urlparameters);
        // The response body is read even when the status is not a success.
        var contents = response.Content.ReadAsStringAsync().Result;
     }
}
