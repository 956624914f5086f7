/*
 * Builds the app's flyout shell and routes its menu actions. At construction it copies the first
 * row of the local Temporal table into the static Variables, fills the header with the user's
 * name, career and registration code, and turns on the menu items allowed for the value of
 * g_tipoPerso. Navigation events are intercepted so that some routes also push survey, event or
 * enrolment pages. The enrolment route chains two OData reads, a semester lookup and a POST before
 * it opens frmProgramacion with the values it gathered. TraerSemestre leaves its result in the
 * _semestre field and in Variables.paramSemestre, where later code reads it.
 */
using VelbeDex.Datos.Tablas;
using VelbeDex.Interfaces;
using VelbeDex.Utiles;
using VelbeDex.Views.AcercaDe;
using VelbeDex.Views.Cursos;
using VelbeDex.Views.Encuestas;
using VelbeDex.Views.Notas;
using VelbeDex.Views.Notificaciones;
using VelbeDex.Views.PlanillaAsistencia;
using VelbeDex.Views.Programacion;
using Controls.UserDialogs.Maui;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Intrinsics.Arm;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using Application = Microsoft.Maui.Controls.Application;

namespace VelbeDex
{
    public partial class AppShell : Shell
    {
        /// <summary>
        /// Holds the current semester code and is filled only by TraerSemestre. It starts empty,
        /// and _frmInscripcion treats an empty value as the option no longer being available.
        /// Because it is a field, it keeps its last value between calls.
        /// </summary>
        public string _semestre = "";
        /// <summary>
        /// InitializeComponent must run first because ConfigurarOpcionesSegunTipoUsuario writes to
        /// named XAML elements such as NombrePerfil, Registro and the flyout items, which do not
        /// exist before it.
        /// </summary>
        public AppShell()
        {
            InitializeComponent();
            Navigating += OnNavigatingAsync;
            Loaded += OnShellLoaded;

            ConfigurarOpcionesSegunTipoUsuario();
            // Registers frmNotas as a relative route so it can be reached by name. It is
            // registered only after the header and menu setup has finished.
            Routing.RegisterRoute("frmNotas", typeof(frmNotas));
        }

        private async void AppShell_Loaded(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("//frmNotas");


        }

        /// <summary>
        /// Resolves IWindowInsetsService from the MAUI service provider and asks it to reapply
        /// window insets twice: once now, and again 150 ms later. The delayed call goes through
        /// BeginInvokeOnMainThread because the Task.Run body runs on a pool thread. If the provider
        /// is not available yet the method returns early. If the service is not registered, the
        /// null-conditional calls do nothing. Any exception is swallowed, so shell loading goes on.
        /// </summary>
        private void OnShellLoaded(object sender, EventArgs e)
        {
            try
            {
                var app = Microsoft.Maui.Controls.Application.Current;
                var sp = app?.Handler?.MauiContext?.Services;
                if (sp == null) return;

                var insets = sp.GetService<IWindowInsetsService>();
                insets?.RequestApplyInsets();

                _ = Task.Run(async () =>
                {
                    await Task.Delay(150);
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        insets?.RequestApplyInsets();
                    });
                });
            }
            catch
            {
            }
        }


        /// <summary>
        /// Reads the signed-in user's profile from the first row of the local Temporal table and
        /// publishes it to the static Variables that other pages read. It then fills the flyout
        /// header and enables menu items per user type. ElementAt(0) needs at least one row; with
        /// none it throws before any header text is set.
        /// </summary>
        private void ConfigurarOpcionesSegunTipoUsuario()
        {
            // A new Glb_AdOrganiCRUD replaces the instance held by Tareas, so later users of
            // Tareas.v_Glb_Adorganicrud share this one.
            Tareas.v_Glb_Adorganicrud = new Glb_AdOrganiCRUD();

            IEnumerable<Temporal> temporal = Tareas.v_Glb_Adorganicrud.Get_Temporal();

            Variables.g_nombre = temporal.ElementAt(0).NOMBRE;
            Variables.g_condo = temporal.ElementAt(0).idCondominio;

            Variables.g_idcont = temporal.ElementAt(0).IDcont;
            Variables.g_alm_registro = temporal.ElementAt(0).alm_registro;
            Variables.g_agd_codigo = temporal.ElementAt(0).agd_codigo;

            Variables.g_tipouser = temporal.ElementAt(0).IDcont;

            Variables.g_torre = temporal.ElementAt(0).idTorre;
            Variables.g_piso = temporal.ElementAt(0).Piso;
            Variables.g_dpto = temporal.ElementAt(0).Depto;
            Variables.g_email = temporal.ElementAt(0).Email;

            Variables.g_nombreCondominio = temporal.ElementAt(0).NombreCondominio;
            Variables.g_nombreTorre = temporal.ElementAt(0).NombreTorre;

            Variables.g_crr_descripcion = temporal.ElementAt(0).crr_descripcion;
            Variables.g_crr_codigo = temporal.ElementAt(0).crr_codigo;
            Variables.g_pns_codigo = temporal.ElementAt(0).pns_codigo;
            Variables.g_mdl_codigo = temporal.ElementAt(0).mdl_codigo;

            //Variables globales
            Variables.g_tipoPerso = temporal.ElementAt(0).Tperso;

            Variables.g_tipoPerso = temporal.ElementAt(0).Tperso;

            Variables.g_Dias_Avisos = temporal.ElementAt(0).CantidadDiasNotificaciones;
            Variables.g_Duracion_Consultas = temporal.ElementAt(0).DuracionCita;

            Variables.g_Cantidad_Consultas = temporal.ElementAt(0).CantidadConsultas;

            // Uses the en-US TextInfo with user overrides turned off, so casing follows the same
            // rules whatever the device settings are.
            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;

            // The name is lowercased before ToTitleCase because ToTitleCase leaves words that are
            // entirely upper case unchanged. For example, " JUAN PEREZ " trims to "JUAN PEREZ",
            // lowercases to "juan perez" and becomes "Juan Perez".
            NombrePerfil.Text = textInfo.ToTitleCase(Variables.g_nombre.Trim().ToLower());
            // The value is set to empty so the Trim below cannot throw on null. The global keeps
            // the empty string afterwards.
            if (Variables.g_crr_descripcion == null)
            {
                Variables.g_crr_descripcion = "";
            }
            NombreCarrera.Text = textInfo.ToTitleCase(Variables.g_crr_descripcion.Trim().ToLower());

            string registroTipo = "";
            string registro = "";

            // Chooses the bracketed tag shown after the registration code and which code is shown.
            // Value 1 uses g_alm_registro, and every other listed value uses g_agd_codigo. Values
            // 10 to 13, 16 to 19 and any unlisted value leave both strings empty.
            switch (Variables.g_tipoPerso)
            {
                case 20:
                    registroTipo = "(egr)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 30:
                    registroTipo = "(asis)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 8:
                    registroTipo = "(apr)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 3:
                    registroTipo = "(ja)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 2:
                    registroTipo = "(doc)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 14:
                    registroTipo = "(dov)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 1:
                    registroTipo = "(est)";
                    registro = Variables.g_alm_registro;
                    break;
                case 4:
                    registroTipo = "(seg)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 5:
                    registroTipo = "(SAE)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 6:
                    registroTipo = "(Vic)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 9:
                    registroTipo = "(Obj)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 7:
                    registroTipo = "(Adm)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 15:
                    registroTipo = "(adm)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 1511:
                    registroTipo = "(rrhh)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 1513:
                    registroTipo = "(inv)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 1510:
                    registroTipo = "(reg)";
                    registro = Variables.g_agd_codigo;
                    break;
                case 1512:
                    registroTipo = "(cal)";
                    registro = Variables.g_agd_codigo;
                    break;

                case 10:

                    break;

                case 11:

                    break;

                case 12:

                    break;
                case 13:

                    break;

                case 16:

                    break;

                case 17:

                    break;

                case 18:

                    break;

                case 19:

                    break;


            }

            // registro is empty when no case that sets a code matched, or when the chosen code was
            // itself empty; either way the installation error alert is shown. _frmMensaje is async
            // void and not awaited, so the constructor keeps running and the menu is still set up.
            if (registro == "")
            {
                _frmMensaje();
            }

            // The header line is the code, a space and the tag. When nothing matched above, both
            // are empty and the text is a single space.
            Registro.Text = String.Format($"{registro:D10}") + " " + registroTipo;

            // This switch only ever makes items visible and never hides one, so any item not
            // listed for a type keeps the visibility it already had. Types 7, 9, 10 to 13 and 16
            // to 19 turn nothing on.
            switch (Variables.g_tipoPerso)
            {
                case 20:
                    evaluaciondocente.IsVisible = true;
                    planpagos.IsVisible = true;
                    academicas.IsVisible = true;
                    break;

                case 30:
                    inscripcion.IsVisible = true;
                    cambiarA.IsVisible = true;
                    planpagos.IsVisible = true;
                    academicas.IsVisible = true;
                    misEventos.IsVisible = true;
                    break;

                case 8:
                    inscripcion.IsVisible = true;
                    cambiarA.IsVisible = true;
                    evaluaciondocente.IsVisible = true;
                    academicas.IsVisible = true;
                    planpagos.IsVisible = true;
                    asistencia.IsVisible = true;
                    VisitasEnElAula.IsVisible = true;
                    misEventos.IsVisible = true;
                    jaevaluaciondocente.IsVisible = true;

                    break;

                case 3:
                    inscripcion.IsVisible = true;
                    cambiarA.IsVisible = true;
                    VisitasEnElAula.IsVisible = true;
                    planpagos.IsVisible = true;
                    academicas.IsVisible = true;
                    asistencia.IsVisible = true;
                    misEventos.IsVisible = true;
                    jaevaluaciondocente.IsVisible = true;

                    break;

                case 2:
                    inscripcion.IsVisible = true;
                    cambiarA.IsVisible = true;
                    autoevaluacion.IsVisible = true;
                    VisitasEnElAula.IsVisible = true;
                    asistencia.IsVisible = true;
                    planpagos.IsVisible = true;
                    academicas.IsVisible = true;

                    break;

                case 14:
                    cambiarA.IsVisible = true;
                    asistencia.IsVisible = true;
                    VisitasEnElAula.IsVisible = true;
                    autoevaluacion.IsVisible = true;
                    break;

                case 1:
                    inscripcion.IsVisible = true;
                    academicas.IsVisible = true;
                    planpagos.IsVisible = true;
                    datosPersonales.IsVisible = true;

                    evaluaciondocente.IsVisible = true;
                    Variables.g_StudentMode = false;
                    break;

                case 4:
                    misEventos.IsVisible = true;
                    break;

                case 5:
                    inscripcion.IsVisible = true;
                    cambiarA.IsVisible = true;
                    academicas.IsVisible = true;
                    planpagos.IsVisible = true;
                    break;

                case 6:
                    inscripcion.IsVisible = true;
                    cambiarA.IsVisible = true;
                    evaluaciondocente.IsVisible = true;
                    academicas.IsVisible = true;
                    planpagos.IsVisible = true;
                    asistencia.IsVisible = true;
                    break;

                case 15:
                    VisitasEnElAula.IsVisible = true;
                    misEventos.IsVisible = true;
                    break;

                case 1510:
                    entregadenotas.IsVisible = true;
                    break;

                case 1511:
                    try
                    {
                        cambiarA.IsVisible = true;
                        VisitasEnElAula.IsVisible = true;
                        asistecapacitaciones.IsVisible = true;
                    }
                    catch (Exception ex)
                    {
                        // in case FlyOutItem don't exist.
                        var err = ex.Message;
                    }
                    break;

                case 1512:
                    VisitasEnElAula.IsVisible = true;
                    usoplataforma.IsVisible = true;
                    break;
                case 1513:
                    investigacion.IsVisible = true;

                    break;

                case 7:
                    break;

                case 9:
                    break;


                case 10:

                    break;

                case 11:

                    break;

                case 12:

                    break;
                case 13:

                    break;

                case 16:

                    break;

                case 17:

                    break;

                case 18:

                    break;

                case 19:

                    break;


            }
        }
        /// <summary>
        /// Runs on every shell navigation. The survey routes below leave TipoEncuesta for the page
        /// they open; it keeps the last survey chosen, which the shell's own copy of that page reads
        /// again when it shows.
        /// </summary>
        private async void OnNavigatingAsync(object sender, Microsoft.Maui.Controls.ShellNavigatingEventArgs e)
        {
            // The handler is async void, so the shell does not wait for it. At the first await
            // control returns, the requested navigation goes ahead because e.Cancel is never set,
            // and any extra page below is pushed after it.
            await Task.Delay(100);
            // Matches the whole absolute target location as text. Only these exact routes trigger
            // extra work; a route with more segments or a query string matches no case.
            switch (e.Target.Location.ToString())
            {
                // Opens the general survey list modally in non-student mode. Unlike the area
                // survey routes below, it leaves TipoEncuesta unchanged.
                case "//JAEvaluacionDocente":
                    Variables.g_StudentMode = false;
                    await Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.PushModalAsync(new frmMisEncuestasGeneral());
                    break;
                case "//MenuPrincipalEventos":
                    // _frmEventos and _frmInscripcion are async void and not awaited, so this
                    // handler finishes as soon as they reach their first await.
                    _frmEventos();
                    break;
                case "//Programacion":
                    _frmInscripcion();
                    break;
                case "//Investigacion":
                    Variables.g_StudentMode = false;
                    Variables.TipoEncuesta = "Investigación";
                    await Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.PushModalAsync(new frmMisEncuestasGeneralAreas());

                    break;
                case "//AsisteCapacitaciones":
                    Variables.g_StudentMode = false;
                    Variables.TipoEncuesta = "Asiste Capacitaciones";
                    await Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.PushModalAsync(new frmMisEncuestasGeneralAreas());

                    break;
                case "//EntregaDeNotas":
                    Variables.g_StudentMode = false;
                    Variables.TipoEncuesta = "Entrega de Notas";
                    await Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.PushModalAsync(new frmMisEncuestasGeneralAreas());
                    break;
                case "//UsoDePlataforma":
                    Variables.g_StudentMode = false;
                    Variables.TipoEncuesta = "Uso de Plataforma";
                    await Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.PushModalAsync(new frmMisEncuestasGeneralAreas());

                    break;
                case "//VisitasEnElAula":
                    // Only resets g_StudentMode; no extra page is pushed for this route.
                    Variables.g_StudentMode=false;
                    break;
            }
        }

        /// <summary>
        /// Pushes an events page onto MainPage's navigation stack according to g_tipoPerso. Value 1
        /// gets frmEstudianteCursosQR, values 2, 3, 4 and 8 get frmMenuEventos, and any other value
        /// opens nothing. These are ordinary pushes, unlike the modal survey pages.
        /// </summary>
        private async void _frmEventos()
        {
            switch (Variables.g_tipoPerso)
            {
                case 1:
                    // Para estudiantes: QR directo
                    await Application.Current.MainPage.Navigation.PushAsync(new frmEstudianteCursosQR());
                    break;
                case 3:
                    // Para docente con JA
                    await Application.Current.MainPage.Navigation.PushAsync(new frmMenuEventos());
                    break;
                case 2:
                    // Para docente
                    await Application.Current.MainPage.Navigation.PushAsync(new frmMenuEventos());
                    break;
                case 4:
                    // Para evaluador de eventos
                    await Application.Current.MainPage.Navigation.PushAsync(new frmMenuEventos());
                    break;
                case 8:
                    // Para jefe de area
                    await Application.Current.MainPage.Navigation.PushAsync(new frmMenuEventos());
                    break;
            }
        }

        /// <summary>
        /// Runs the enrolment flow in this order: find the user's REGULAR student row, fetch that
        /// row's fee plan to count instalments, load the current semester, log the visit with a
        /// POST to sol_cartelera, and open frmProgramacion modally. Most failures hide the loading
        /// HUD, show an alert and return. A non-success fee-plan response is the exception: it
        /// leaves nroCuotas at 0 and the flow goes on. The locals declared first collect the values
        /// that are finally passed to frmProgramacion.
        /// </summary>
        private async void _frmInscripcion()
        {
            string tccp_codigo = "";
            string sca_codigo = "";
            decimal mat_costo = 0;
            int nroCuotas = 0;
            decimal descuento = 0;
            int deudaminima = 0;
            string crr_codigo = "";
            {
                // Without connectivity only an alert is shown and no request is made.
                if (new Tareas().internetActive())
                {
                    // Every exit below must call HideHud; otherwise this loading overlay stays on
                    // screen.
                    UserDialogs.Instance.ShowLoading("Cargando materias....");
                    try
                    {
                        // alumnos stays null if the first request fails or returns a
                        // non-success status.
                        ODataAlumnos alumnos = null;
                        ODataCuotas sqlcnd_Cuotas = null;
                        var url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
                        var client = new HttpClient();
                        client.BaseAddress = new Uri(url);
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        string urlApi = "";
                        int registro = 0;
                        // Default filter tail built by padding the text. It is rebuilt below once
                        // the registro has been tried as a number.
                        string w = " or (alm_registro eq agd_codigo and alm_registro eq  '" + Variables.g_alm_registro.PadLeft(10, '0') + "')&$orderby=Tipo desc ";

                        try
                        {
                            // A numeric registro is parsed and printed again with D10, which
                            // zero-pads it to ten digits: "12345" becomes "0000012345". The same
                            // padded value feeds both the main filter and the tail in w.
                            registro = int.Parse(Variables.g_alm_registro);
                            w = " or (alm_registro eq agd_codigo and alm_registro eq  '" + string.Format($"{registro:D10}") + "')&$orderby=Tipo desc ";
                            // The filter asks for REGULAR rows with this alm_registro, or rows
                            // where alm_registro equals agd_codigo and equals this value. w also
                            // carries $orderby=Tipo desc, so value[0] below is the row with the
                            // highest Tipo.
                            urlApi = "vt_alumnosOData?$filter=tstd_descripcion eq 'REGULAR' and alm_registro eq " + "'" + string.Format($"{registro:D10}") + "'" + w;
                        }
                        catch (Exception e)
                        {
                            // A registro that int.Parse rejects is padded as text instead, so
                            // "A123" becomes "000000A123". A number too large for int throws
                            // OverflowException and takes this path too.
                            w = " or (alm_registro eq agd_codigo and alm_registro eq  '" + Variables.g_alm_registro.PadLeft(10, '0') + "')&$orderby=Tipo desc ";
                            urlApi = "vt_alumnosOData?$filter=tstd_descripcion eq 'REGULAR' and alm_registro eq " + "'" + Variables.g_alm_registro.PadLeft(10, '0') + "'" + w;
                        }

                        try
                        {
                            HttpResponseMessage respuesta = await client.GetAsync(urlApi);

                            if (respuesta.IsSuccessStatusCode)
                            {
                                // ReadAsStringAsync().Result blocks the current thread until the
                                // response body has been read.
                                string json_detalle = respuesta.Content.ReadAsStringAsync().Result;

                                // Null JSON values and properties that vt_alumnos does not declare
                                // are skipped instead of making deserialization fail.
                                JsonSerializerSettings jsetting = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, MissingMemberHandling = MissingMemberHandling.Ignore };
                                try
                                {
                                    alumnos = Newtonsoft.Json.JsonConvert.DeserializeObject<AppShell.ODataAlumnos>(json_detalle, jsetting);
                                }
                                catch (Exception ex)
                                {
                                    if (ex is System.Net.WebException) await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conectividad", @"Sin acceso a Internet", @"Ok");
                                }


                                // If deserialization threw, alumnos is still null
                                // here. The resulting NullReferenceException is caught by the
                                // general handler below.
                                var qCount = alumnos.value.Count();
                                if (qCount == 0)
                                {
                                    // No REGULAR student row was found, so the loading indicator
                                    // is hidden and the method returns here.
                                    UserDialogs.Instance.HideHud();
                                    await base.DisplayAlert("Welnerix", "No se encontró un registro de estudiante regular.", "Ok");
                                    return;
                                }

                                // Only the first row, the one with the highest Tipo, is used.
                                // g_condo is switched to Variables.Universidad, and g_mdl_codigo
                                // is overwritten globally with the row's code, which the fee-plan
                                // filter below reads.
                                if (qCount >= 1)
                                {
                                    Variables.g_condo = Variables.Universidad;
                                    Variables.g_mdl_codigo = alumnos.value[0].mdl_codigo;
                                    tccp_codigo = alumnos.value[0].tccp_codigo;
                                    sca_codigo = alumnos.value[0].sca_codigo;
                                    mat_costo = alumnos.value[0].mat_costo;
                                    descuento = alumnos.value[0].desc_recargo;
                                    crr_codigo = alumnos.value[0].crr_codigo;


                                    // A zero subject cost stops the flow before any fee-plan
                                    // request is made.
                                    if (mat_costo == 0)
                                    {
                                        await base.DisplayAlert("Welnerix", "Estudiante sin costo de materia asignado.", "Ok");
                                        UserDialogs.Instance.HideHud();
                                        return;
                                    }

                                    var url2 = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
                                    var client2 = new HttpClient();
                                    client2.BaseAddress = new Uri(url2);
                                    client2.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                                    urlApi = "";

                                    // Fee plans are filtered on the tccp, sca and mdl codes taken
                                    // from the student row, each quoted as text.
                                    urlApi = "vt_planesCuotasOData?$filter=tccp_codigo eq '" + tccp_codigo + "' and sca_codigo eq " + "'" + sca_codigo + "'" + " and mdl_codigo eq '" + Variables.g_mdl_codigo + "'";
                                    HttpResponseMessage respuesta2 = await client2.GetAsync(urlApi);

                                    // If this response is not successful, nroCuotas stays 0 and
                                    // the flow carries on to the semester step.
                                    if (respuesta2.IsSuccessStatusCode)
                                    {
                                        string json_detalle2 = respuesta2.Content.ReadAsStringAsync().Result;

                                        JsonSerializerSettings jsetting2 = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, MissingMemberHandling = MissingMemberHandling.Ignore };
                                        try
                                        {
                                            sqlcnd_Cuotas = Newtonsoft.Json.JsonConvert.DeserializeObject<AppShell.ODataCuotas>(json_detalle2, jsetting2);
                                        }
                                        catch (Exception ex)
                                        {
                                            if (ex is System.Net.WebException) await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conectividad", @"Sin acceso a Internet", @"Ok");
                                        }
                                        // The fee plan has one row per instalment.
                                        nroCuotas = sqlcnd_Cuotas.value.Count();
                                    }
                                }
                            }
                            else
                            {
                                // A non-success status from the student request is reported to the
                                // user as a lack of Internet.
                                UserDialogs.Instance.HideHud();
                                await base.DisplayAlert("Welnerix", "No tiene conexión a Internet. Intente mas tarde", "Ok");
                                return;
                            }
                        }
                        catch (Exception ex)
                        {

                            // Catches failures from either request or from reading their results,
                            // hides the HUD and ends the flow.
                            var err = ex.Message;
                            UserDialogs.Instance.HideHud();
                            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Conexión", @"Existe un problema con la conexión a Internet", @"Ok");
                            return;
                        }



                    }
                    catch (Exception)
                    {
                        // Catches anything thrown outside the inner try, such as building the
                        // filter tail when g_alm_registro is null.
                        UserDialogs.Instance.HideHud(); await Application.Current.MainPage.DisplayAlert("Conexión", @"Existe un problema con la conexión a Internet", @"Ok"); return;
                    }

                    try
                    {
                        // Task.Run unwraps the async TraerSemestre, and Wait blocks until it has
                        // finished, so _semestre is filled before the check below. An exception
                        // inside it comes back wrapped in an AggregateException and is caught by
                        // the last handler of this method.
                        var task = Task.Run(() => TraerSemestre());
                        task.Wait();
                        // An empty semester code ends the flow with the "option no longer
                        // available" message.
                        if (_semestre == "")
                        {
                            UserDialogs.Instance.HideHud();
                            await Application.Current.MainPage.DisplayAlert("Inscripción", "La opción ya no se encuentra disponible", "Ok");

                            return;
                        }

                        // The log entry records the student's registro, the semester and the local
                        // time of the request.
                        sol_cartelera Bitacora = new sol_cartelera();
                        Bitacora.alm_registro = Variables.g_alm_registro;
                        Bitacora.sem_codigo = _semestre;
                        Bitacora.trn_fecha = DateTime.Now;

                        var uri = new Uri(string.Concat(VelbeDex.Utiles.Variables.rutaServidor + "RestApi/Api/", "sol_cartelera"));
                        var client = new HttpClient();
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        client.DefaultRequestHeaders.Host = uri.Host;

                        // DataContractJsonSerializer writes DateTime values in its \/Date(...)\/
                        // form, so trn_fecha reaches the server in that shape and not as ISO 8601.
                        DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(sol_cartelera));
                        MemoryStream ms = new MemoryStream();
                        serializer.WriteObject(ms, Bitacora);
                        // The stream is rewound to 0 after writing; otherwise the reader would
                        // start at the end and return nothing.
                        ms.Position = 0;
                        var httpcontent = new StreamReader(ms).ReadToEnd();
                        var content = new StringContent(httpcontent, System.Text.Encoding.UTF8, "application/json");
                        var response = await client.PostAsync(uri, content);
                        var json_result = response.Content.ReadAsStringAsync().Result;
                        // frmProgramacion opens only when the log POST succeeds, and it receives
                        // every value collected above.
                        if (response.IsSuccessStatusCode)
                        {
                            UserDialogs.Instance.HideHud();
                            // deudaminima is never changed in this method, so this call always
                            // passes 0 for it.
                            await Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.PushModalAsync(new frmProgramacion(nroCuotas, mat_costo, tccp_codigo, descuento, crr_codigo, deudaminima, _semestre));
                        }
                        else
                        {
                            UserDialogs.Instance.HideHud();
                            await Application.Current.MainPage.DisplayAlert("Inscripción", "No se pudo registrar la inscripción. Intente mas tarde", "Ok");
                        }

                    }
                    catch (Exception ex)
                    {
                        // Any failure in the semester fetch or the POST is reported as the option
                        // no longer being available.
                        var error = ex.Message;
                        UserDialogs.Instance.HideHud();
                        await Application.Current.MainPage.DisplayAlert("Inscripción", "La opción ya no se encuentra disponible", "Ok");
                    }
                }
                else
                {
                    await base.DisplayAlert("Welnerix", "No existe conexion a Internet.", "Ok");
                }
            }
        }


        // Método para mostrar/ocultar las subopciones de Asistencia
        public void MostrarSubopcionesAsistencia(bool mostrar)
        {
            // The two attendance sub-items always share one visibility state.
            cargarAsistencia.IsVisible = mostrar;
            verPlanilla.IsVisible = mostrar;
        }

        /// <summary>
        /// Fetches app_semestreOData and copies the first row into _semestre,
        /// Variables.paramSemestre and Variables.DirIp. An empty value list makes value[0] throw
        /// ArgumentOutOfRangeException to the caller. It always returns an empty string, so callers
        /// read _semestre and the globals instead of the return value.
        /// </summary>
        public async Task<string> TraerSemestre()
        {

            var url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
            var client = new HttpClient();
            client.BaseAddress = new Uri(url);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            string urlApi = "app_semestreOData";

            HttpResponseMessage respuesta = await client.GetAsync(urlApi);
            string json_detalle = respuesta.Content.ReadAsStringAsync().Result;

            ODataSemestre sqlcnd_Semestre = Newtonsoft.Json.JsonConvert.DeserializeObject<ODataSemestre>(json_detalle);

            _semestre = sqlcnd_Semestre.value[0].semestre;
            Variables.paramSemestre.deriva = sqlcnd_Semestre.value[0].deriva;
            Variables.paramSemestre.deuda = sqlcnd_Semestre.value[0].deuda;
            Variables.paramSemestre.inscrito = sqlcnd_Semestre.value[0].inscrito;
            Variables.paramSemestre.materias = sqlcnd_Semestre.value[0].materias;
            Variables.paramSemestre.programadoapp = sqlcnd_Semestre.value[0].programadoapp;
            Variables.paramSemestre.reingresante = sqlcnd_Semestre.value[0].reingresante;
            Variables.paramSemestre.semestre = sqlcnd_Semestre.value[0].semestre;
            Variables.paramSemestre.qr=sqlcnd_Semestre.value[0].qr;
            Variables.paramSemestre.ipqr = sqlcnd_Semestre.value[0].ipqr;
            Variables.paramSemestre.ipapp = sqlcnd_Semestre.value[0].ipapp;
            Variables.paramSemestre.habilitaBMSC = sqlcnd_Semestre.value[0].habilitaBMSC;
            // ipapp is stored twice, once in paramSemestre.ipapp and once in Variables.DirIp.
            Variables.DirIp= sqlcnd_Semestre.value[0].ipapp;
            return "";
        }

        /// <summary>
        /// Shows the alert as async void, so callers such as the constructor cannot wait for it to
        /// close.
        /// </summary>
        private async void _frmMensaje()
        {
            await Application.Current.MainPage.DisplayAlert("Mensaje", "Error de instalacion..", "OK");

        }

        /// <summary>
        /// Envelope for an OData JSON response: the odata.metadata member maps to Metadata, and the
        /// array of rows maps to value.
        /// </summary>
        public class ODataAlumnos
        {
            [JsonProperty("odata.metadata")]
            public string Metadata { get; set; }
            public List<vt_alumnos> value { get; set; }
        }


        /// <summary>
        /// Same envelope shape for fee-plan rows; _frmInscripcion uses only the number of rows.
        /// </summary>
        public class ODataCuotas
        {
            [JsonProperty("odata.metadata")]
            public string Metadata { get; set; }
            public List<vtplanes_Cuotas> value { get; set; }
        }

        /// <summary>
        /// Has no Metadata property. Newtonsoft's default settings ignore the unmatched
        /// odata.metadata member instead of failing.
        /// </summary>
        public class ODataSemestre
        {
            public List<clsSemestre> value { get; set; }
        }

        /// <summary>
        /// One semester configuration row. TraerSemestre copies every field except id and
        /// semestre_encuestas into the globals.
        /// </summary>
        public class clsSemestre
        {
            public int id { get; set; }
            public string semestre { get; set; }
            public int deriva { get; set; }
            public int materias { get; set; }
            public int inscrito { get; set; }
            public int reingresante { get; set; }
            public int programadoapp { get; set; }
            public int deuda { get; set; }
            public string semestre_encuestas { get; set; }
            public int qr { get; set; }
            public string ipqr { get; set; }
            public string ipapp { get; set; }
            public int habilitaBMSC { get; set; }

        }

    }
}
