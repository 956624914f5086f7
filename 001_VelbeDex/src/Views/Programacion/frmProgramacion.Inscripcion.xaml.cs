/*
 * Runs the enrollment page's server load and its selection buttons. _frmInscripcion checks
 * connectivity, reads the student's first row from an OData view, and counts the instalments in
 * the matching fee plan. It then calls TraerSemestre to fill _semestre and
 * Variables.paramSemestre, posts a sol_cartelera request, and on success opens a new
 * frmProgramacion with the values it gathered. btnElegidas_Clicked sorts the chosen subjects in
 * elg and rewrites the local ProgramacionTmp table with them. It then opens frmResumen0 with the
 * cost figures. Both cancel handlers set Variables.g_salir and close the modal page.
 */
using VelbeDex.Datos.Tablas;
using Controls.UserDialogs.Maui;
using Microsoft.Maui.Controls.PlatformConfiguration;
using System;
using System.IO;
using System.Net.Http.Headers;
using System.Text;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using VelbeDex.Utiles;
using Syncfusion.Maui.Core;
using Microsoft.Maui.Controls;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net;

namespace VelbeDex.Views.Programacion;
public partial class frmProgramacion : ContentPage
{
    async void btnElegidas_Clicked(System.Object sender, System.EventArgs e)
    {
        // The sorted copy replaces elg and is also published through Variables.elge, so both refer
        // to one collection ordered by mdu_codigo. The sem_codigo passed to frmResumen0 is
        // therefore taken from the row with the lowest mdu_codigo.
        elg = new ObservableCollection<fa_CarteleraBIS>(elg.OrderBy(i => i.mdu_codigo));
        Variables.elge = elg;

        if (elg.Count > 0)
        {
            Cnd_DocumentosCRUD reg = new Cnd_DocumentosCRUD();
            // The temporary table is emptied before the loop so that it holds only the current
            // selection and no rows from an earlier press of the button.
            reg.EjecutarComando_Cnd_Documentos("delete from ProgramacionTmp");
            // A single ProgramacionTmp instance serves every iteration; each pass reassigns its
            // fields from element i before handing it to Add_ProgramacionTmp.
            VelbeDex.Datos.Tablas.ProgramacionTmp tmp = new VelbeDex.Datos.Tablas.ProgramacionTmp();
            Cnd_DocumentosCRUD tmpc = new Cnd_DocumentosCRUD();

            for (int i = 0; i < elg.Count; i++)
            {
                tmp.alm_registro = elg.ElementAt(i).alm_registro;
                tmp.aul_codigo = elg.ElementAt(i).aul_codigo;
                tmp.Bimodular = elg.ElementAt(i).Bimodular;
                tmp.mat_anclada = elg.ElementAt(i).mat_anclada;
                // A confirmed row, one whose estado equals _confirmada, has mat_anclada
                // overwritten with "X" whatever the source row held.
                if (elg.ElementAt(i).estado == _confirmada)
                {
                    tmp.mat_anclada = "X";
                }

                // The boolean flags are stored as inverted text: true becomes "0" and false
                // becomes "1". The same mapping is applied to bloqueado below.
                if (elg.ElementAt(i).bloque)
                {
                    tmp.bloque = "0";
                }
                else tmp.bloque = "1";

                if (elg.ElementAt(i).bloqueado)
                {
                    tmp.bloqueado = "0";
                }
                else tmp.bloqueado = "1";
                tmp.cant_elec = elg.ElementAt(i).cant_elec;
                tmp.caracteristica = elg.ElementAt(i).caracteristica;
                tmp.cod_equivalente = elg.ElementAt(i).cod_equivalente;
                tmp.columna1 = elg.ElementAt(i).columna1;
                tmp.crr_codigo = elg.ElementAt(i).crr_codigo;
                tmp.crr_descripcion = elg.ElementAt(i).crr_descripcion;
                // deuda, mat_pen and Row_ go through Convert.ToInt32, which throws if a value
                // cannot be turned into an int. The exception then leaves the loop with only part
                // of the selection written.
                tmp.deuda = Convert.ToInt32(elg.ElementAt(i).deuda);
                tmp.electiva = elg.ElementAt(i).electiva;
                tmp.estado = elg.ElementAt(i).estado;
                tmp.grp_grupo = elg.ElementAt(i).grp_grupo;
                tmp.grp_nroinscritos = elg.ElementAt(i).grp_nroinscritos;
                tmp.grp_topeinscritos = elg.ElementAt(i).grp_topeinscritos;
                tmp.inscrito = elg.ElementAt(i).inscrito;
                tmp.matdes_condicional = elg.ElementAt(i).matdes_condicional;
                tmp.mat_codigo = elg.ElementAt(i).mat_codigo;
                tmp.mat_condicional = elg.ElementAt(i).mat_condicional;
                tmp.mat_descripcion = elg.ElementAt(i).mat_descripcion;
                tmp.mat_equivalente = elg.ElementAt(i).mat_equivalente;
                tmp.mat_pen = Convert.ToInt32(elg.ElementAt(i).mat_pen);
                tmp.mat_requisito = elg.ElementAt(i).mat_requisito;
                tmp.mdl_codigo = elg.ElementAt(i).mdl_codigo;
                tmp.mdu_codigo = elg.ElementAt(i).mdu_codigo;
                // The module dates are stored as text produced by ToString, so their format
                // follows the device's current culture.
                tmp.mdu_fchFinal = elg.ElementAt(i).mdu_fchFinal.ToString();
                tmp.mdu_fchInicio = elg.ElementAt(i).mdu_fchInicio.ToString();
                tmp.nombres = elg.ElementAt(i).nombres;
                tmp.pns_codigo = elg.ElementAt(i).pns_codigo;
                tmp.reingresante = elg.ElementAt(i).reingresante;
                tmp.Row_ = Convert.ToInt32(elg.ElementAt(i).Row_);
                tmp.sem_codigo = elg.ElementAt(i).sem_codigo;
                tmp.tipo = elg.ElementAt(i).tipo;
                tmp.turno_alumno = elg.ElementAt(i).turno_alumno;
                tmp.tur_descripcion = elg.ElementAt(i).tur_descripcion;
                tmp.tur_horario = elg.ElementAt(i).tur_horario;
                tmpc.Add_ProgramacionTmp(tmp);
            }
            // The subjects paid for are the confirmed and unconfirmed counts shown under the grid.
            // bgConfirmadas.Text must hold an integer, or int.Parse throws here after the rows
            // have already been written.
            await Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.PushModalAsync(new frmResumen0(elg.ElementAt(0).sem_codigo, Cuotas, Costo, int.Parse(bgConfirmadas.Text) + SinConfirmar, Descuento, Tccp_Codigo, 0));
            
        }
        else
        {
            // With nothing selected, the method only warns the user: the temporary table is not
            // touched and no page is opened.
            await DisplayAlert("Inscripción", "No tiene ninguna materia seleccionada", "Ok");
        }
    }

    void btnPlan_Clicked(System.Object sender, System.EventArgs e)
    {

    }

    async void Cancelar_Clicked(System.Object sender, System.EventArgs e)
    {
        // The flag is set before the modal is popped, so it already holds true when the page
        // underneath becomes visible again.
        Variables.g_salir = true;
        await Navigation.PopModalAsync();
    }

    async void btnElegidas0_Clicked(System.Object sender, System.EventArgs e)
    {
        // This handler does the same as Cancelar_Clicked: it sets the exit flag, then pops the
        // modal page.
        Variables.g_salir = true;
        await Navigation.PopModalAsync();
    }

    static string EscaparValorOData(object valor)
    {
        // Doubles each single quote, as OData string literals require. For example, O'Neil becomes
        // O''Neil, which keeps the value inside the quotes of the $filter expression.
        return Convert.ToString(valor)?.Replace("'", "''");
    }

    /// <summary>
    /// Inicio del formulario: Recepcion de datos.
    /// </summary>
    async void _frmInscripcion()
    {
        // These defaults are passed on to frmProgramacion unchanged when the student or fee plan
        // request fails and execution still reaches the semester step.
        string tccp_codigo = "";
        string cca_codigo = "";
        decimal mat_costo = 0;
        int nroCuotas = 0;
        decimal descuento = 0;
        int deudaminima = 0;
        string crr_codigo = "";

        // Everything below, including the semester lookup, runs only when internetActive reports a
        // connection.
        if (new Tareas().internetActive())
        {
            UserDialogs.Instance.ShowLoading("Cargando materias....");
            try
            {
                #region Lectura datos servidor
                // Each request builds its own HttpClient, whose base address is rutaServidor plus
                // "RestApi/oData/", and asks for JSON.
                string _url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
                HttpClient client = new HttpClient();
                client.BaseAddress = new Uri(_url);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                HttpResponseMessage response;
                string cadenaurl = "";
                int c = 0;
                string a = "";
                try
                {
                    // A numeric registration is zero-padded to ten digits with the D10 format, so
                    // "1234" becomes "0000001234". When int.Parse fails, the catch pads the raw
                    // text with PadLeft instead, so "A12" becomes "0000000A12", and escapes its
                    // quotes.
                    c = int.Parse(Variables.g_alm_registro);
                    // In OData, and binds tighter than or. The filter therefore matches REGULAR
                    // rows for the registration, or rows where alm_registro equals agd_codigo for
                    // that same registration. Ordering by Tipo descending makes value[0] the row
                    // with the highest Tipo.
                    a = " or (alm_registro eq agd_codigo and alm_registro eq  '" + String.Format("{0:D" + "10" + "}", c) + "')&$orderby=Tipo desc ";
                    cadenaurl = "vt_alumnosOData?$filter=tstd_descripcion eq 'REGULAR' and alm_registro eq '" + String.Format("{0:D" + "10" + "}", c) + "'" + a;
                }
                catch (Exception ex)
                {
                    a = " or (alm_registro eq agd_codigo and alm_registro eq  '" + EscaparValorOData(Variables.g_alm_registro.PadLeft(10, '0')) + "')&$orderby=Tipo desc ";                    
                    cadenaurl = "vt_alumnosOData?$filter=tstd_descripcion eq 'REGULAR' and alm_registro eq '" + EscaparValorOData(Variables.g_alm_registro.PadLeft(10, '0')) + "'" + a;
                }
                try
                {
                    response = await client.GetAsync(cadenaurl);

                    if (response.IsSuccessStatusCode)
                    {
                        String result = response.Content.ReadAsStringAsync().Result;
                        // Null values and JSON members with no matching property are skipped, so
                        // extra columns in the view do not make deserialization fail.
                        var settings = new JsonSerializerSettings
                        {
                            NullValueHandling = NullValueHandling.Ignore,
                            MissingMemberHandling = MissingMemberHandling.Ignore
                        };
                        ODataAlumnos alumnos = null!;
                        try
                        {
                            alumnos = JsonConvert.DeserializeObject<ODataAlumnos>(result, settings);
                        }
                        catch (Exception ex)
                        {
                            if (ex is WebException)
                            {
                                await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conectividad", "Sin acceso a Internet", "Ok");
                            }
                        }
                        int _registros = alumnos.value.Count();
                        if (_registros == 0)
                        {
                            // When no student rows come back, the loading dialog is hidden and the
                            // user is told before the method returns.
                            UserDialogs.Instance.HideHud();
                            await DisplayAlert("Welnerix", "No se encontraron datos del estudiante.", "Ok");
                            return;
                        }
                        else
                        {
                            // Only value[0] is read. It supplies the fee plan type, sca_codigo,
                            // cost, discount and career for this enrollment, and it sets the
                            // global g_mdl_codigo.
                            if (_registros >= 1)
                            {
                                Variables.g_condo = Variables.Universidad;
                                Variables.g_mdl_codigo = alumnos.value[0].mdl_codigo;
                                tccp_codigo = alumnos.value[0].tccp_codigo;
                                cca_codigo = alumnos.value[0].sca_codigo;
                                mat_costo = alumnos.value[0].mat_costo;
                                descuento = alumnos.value[0].desc_recargo;
                                crr_codigo = alumnos.value[0].crr_codigo;

                                // A student whose cost is zero gets an alert and the load stops,
                                // so frmProgramacion is never opened.
                                if (mat_costo == 0)
                                {
                                    await DisplayAlert("Welnerix", "Estudiante sin costo de materia asignado.", "Ok");
                                    UserDialogs.Instance.HideHud();
                                    return;
                                }

                                #region Consulta Plan cta
                                _url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
                                client = new HttpClient();
                                client.BaseAddress = new Uri(_url);
                                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                                cadenaurl = "";
                                // The fee plan query is filtered by plan type, sca_codigo and
                                // mdl_codigo, all taken from the first student row. Of the
                                // response, only its row count is read: one row per instalment.
                                cadenaurl = "vt_planesCuotasOData?$filter=tccp_codigo eq '" + EscaparValorOData(tccp_codigo) + "' " +
                                " and sca_codigo eq '" + EscaparValorOData(cca_codigo) + "' and mdl_codigo eq '" + EscaparValorOData(Variables.g_mdl_codigo) + "'";
                                response = await client.GetAsync(cadenaurl);
                                if (response.IsSuccessStatusCode)
                                {
                                    result = response.Content.ReadAsStringAsync().Result;
                                    settings = new JsonSerializerSettings
                                    {
                                        NullValueHandling = NullValueHandling.Ignore,
                                        MissingMemberHandling = MissingMemberHandling.Ignore
                                    };
                                    ODataCuotas sqlcnd_Cuotas = null!;
                                    try
                                    {
                                        sqlcnd_Cuotas = JsonConvert.DeserializeObject<ODataCuotas>(result, settings);
                                    }
                                    catch (Exception ex)
                                    {
                                        if (ex is WebException)
                                        {
                                            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conectividad", "Sin acceso a Internet", "Ok");
                                        }
                                    }
                                    // The instalment count is simply the number of rows in the fee
                                    // plan response. If that request returns a failure status,
                                    // nroCuotas stays 0.
                                    nroCuotas = sqlcnd_Cuotas.value.Count();
                                }
                                #endregion
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        // After this alert the method does not return, so execution continues to
                        // the semester lookup with the default cost values.
                        await DisplayAlert("Welnerix", "No tiene conexión a Internet. Intente mas tarde", "Ok");
                    }
                }
                catch (WebException exi)
                {
                    // This catch, like the final catch-all, shows the alert without returning, so
                    // the semester step still runs. The four catches between them hide the loading
                    // dialog and end the method.
                    String exstring = exi.Message;
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conexión", "Existe un problema con la conexión a Internet", "Ok");
                }
                catch (ArgumentNullException Internetex)
                {
                    String exstring = Internetex.Message;
                    UserDialogs.Instance.HideHud();
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conexión", "Existe un problema con la conexión a Internet", "Ok");
                    return;
                }
                catch (InvalidOperationException ex1)
                {
                    String exstring = ex1.Message;
                    UserDialogs.Instance.HideHud();
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conexión", "Existe un problema con la conexión a Internet", "Ok");
                    return;
                }
                catch (HttpRequestException re)
                {
                    String exstring = re.Message;
                    UserDialogs.Instance.HideHud();
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conexión", "Existe un problema con la conexión a Internet", "Ok");
                    return;
                }
                catch (TaskCanceledException te)
                {
                    String exstring = te.Message;
                    UserDialogs.Instance.HideHud();
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conexión", "Existe un problema con la conexión a Internet", "Ok");
                    return;
                }
                catch (Exception ex)
                {
                    String exstring = ex.Message;
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conexión", "Existe un problema con la conexión a Internet", "Ok");
                }
                #endregion
                
            }
            catch (WebException wex)
            {
                // The outer catches record the message and go on, so any failure here also falls
                // through to the semester lookup.
                String exstring = wex.Message;
            }
            catch (ArgumentNullException Internetex)
            {
                String exstring = Internetex.Message;
            }
            catch (InvalidOperationException ex1)
            {
                String exstring = ex1.Message;
            }
            catch (HttpRequestException re)
            {
                String exstring = re.Message;
            }
            catch (TaskCanceledException te)
            {
                String exstring = te.Message;
            }
            catch (Exception Ex)
            {

            }
            


            #region Busca Semestre
            try
            {
                // TraerSemestre runs on a pool thread and is waited on synchronously. Its string
                // result is always empty; its real output is the _semestre field and the
                // Variables.paramSemestre values it assigns before returning.
                var re = Task.Run(() => this.TraerSemestre());
                re.Wait();
                var datos = re.Result;
                // An empty semester code ends the flow: the loading dialog is hidden and the user
                // is told that the option is no longer available.
                if (_semestre == "")
                {
                    UserDialogs.Instance.HideHud();
                    await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Inscripción", "La opción ya no se encuentra disponible", "Ok");
                    return;
                }
                else
                {
                    // The enrollment request records the student registration, the semester just
                    // read, and the device's local time.
                    sol_cartelera sol = new sol_cartelera();
                    sol.alm_registro = Variables.g_alm_registro;
                    sol.sem_codigo = _semestre;
                    sol.trn_fecha = DateTime.Now;
                    //Genera Solicitud de Cartelera
                    Uri RequestUri = new Uri(VelbeDex.Utiles.Variables.rutaServidor + "RestApi/Api/" + "sol_cartelera");
                    //Creacion de HttpClient
                    HttpClient cliente = new HttpClient();
                    //Cabeceras
                    cliente.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // The Host header is set explicitly to the host of the request URI.
                    cliente.DefaultRequestHeaders.Host = RequestUri.Host;
                    //Serializamos nuestro objeto y formamos nuestro HttpContent para realizar la peticion
                    DataContractJsonSerializer json = new DataContractJsonSerializer(typeof(sol_cartelera));
                    MemoryStream stream1 = new MemoryStream();
                    json.WriteObject(stream1, sol);
                    // The stream is rewound after WriteObject has left its position at the end;
                    // without this, ReadToEnd would return an empty string and the POST body would
                    // be empty.
                    stream1.Position = 0;
                    StreamReader sr = new StreamReader(stream1);
                    HttpContent content = new StringContent(sr.ReadToEnd(), Encoding.UTF8, "application/json");
                    //Peticion
                    var responseSol = await cliente.PostAsync(RequestUri, content);
                    String TestContent = responseSol.Content.ReadAsStringAsync().Result;
                    if (responseSol.IsSuccessStatusCode)
                    {
                        // Only a success status opens the enrollment page. Any other status keeps
                        // the user on the current page with a retry message.
                        UserDialogs.Instance.HideHud();
                        // The new page receives deudaminima still at 0, because nothing in this
                        // method assigns it. The other arguments come from the first student row
                        // and its fee plan, or from their initial values if that request failed.
                        await Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.PushModalAsync(new frmProgramacion(nroCuotas, mat_costo, tccp_codigo, 
                            descuento, crr_codigo, deudaminima, _semestre));
                    }
                    else
                    {
                        UserDialogs.Instance.HideHud();
                        await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Inscripción", "No se pudo registrar la solicitud. Intente mas tarde", "Ok");
                    }
                }
            }
            catch (Exception exSol)
            {
                // Any failure during the semester lookup or the POST, including an exception
                // raised from inside the waited task, hides the loading dialog and shows the
                // connection alert.
                String exstring = exSol.Message;
                UserDialogs.Instance.HideHud();
                await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conexión", "Existe un problema con la conexión a Internet", "Ok");
            }
            #endregion
        }
        else
        {
            // Without a connection, no request is made and only this alert is shown.
            await DisplayAlert("Welnerix", "No existe conexion a Internet.", "Ok");
        }
    }

    public async Task<string> TraerSemestre()
    {
        // Fetches the whole app_semestreOData set without a filter and reads only its first row.
        // The semester code goes to _semestre and every field of that row goes to
        // Variables.paramSemestre. The method returns an empty string; callers depend on these
        // assignments, not on the return value.
        string _url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
        HttpClient client = new HttpClient();
        client.BaseAddress = new Uri(_url);
        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

        string cadenaurl = "";
        cadenaurl = "app_semestreOData";
        var response = await client.GetAsync(cadenaurl);

        var result = response.Content.ReadAsStringAsync().Result;
        // Unlike the requests in _frmInscripcion, this call uses Newtonsoft's default settings, so
        // null and missing-member handling follow the library defaults.
        ODataSemestre data = Newtonsoft.Json.JsonConvert.DeserializeObject<ODataSemestre>(result);

        // _semestre is assigned first; _frmInscripcion checks it for an empty value as soon as
        // this method finishes.
        _semestre = data.value[0].semestre;
        Variables.paramSemestre.deriva= data.value[0].deriva;
        Variables.paramSemestre.deuda = data.value[0].deuda;
        Variables.paramSemestre.inscrito = data.value[0].inscrito;
        Variables.paramSemestre.materias = data.value[0].materias;
        Variables.paramSemestre.programadoapp = data.value[0].programadoapp;
        Variables.paramSemestre.reingresante = data.value[0].reingresante;
        Variables.paramSemestre.semestre = data.value[0].semestre;
        Variables.paramSemestre.qr = data.value[0].qr;
        Variables.paramSemestre.ipqr = data.value[0].ipqr;
        Variables.paramSemestre.ipapp = data.value[0].ipapp;
        Variables.paramSemestre.habilitaBMSC = data.value[0].habilitaBMSC;
        // DirIp receives the same ipapp value that was just stored in paramSemestre.ipapp.
        Variables.DirIp = data.value[0].ipapp;

        return "";
    }
}
