using System;
using VelbeDex.Datos.Tablas;
using Microsoft.Maui.Controls;
using VelbeDex.Interfaces;
using CommunityToolkit.Maui.Views;
using Syncfusion.Maui.DataForm;
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using System.Collections.Generic;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using System.Threading.Tasks;
using Syncfusion.Maui.DataGrid;
using Microsoft.Maui.ApplicationModel;
namespace VelbeDex.Views.Programacion;

public partial class frmProgramacion : ContentPage
{

    #region Clases JSON
    //Clases JSON
    public class fa_CarteleraBis
    {
        public long? Row_ { get; set; }
        public string mdu_codigo { get; set; }
        public string mat_codigo { get; set; }
        public string columna1 { get; set; }
        public string tur_descripcion { get; set; }
        public string grp_grupo { get; set; }
        public int grp_topeinscritos { get; set; }
        public int grp_nroinscritos { get; set; }
        public string estado { get; set; }
        public string mat_equivalente { get; set; }
        public string matdes_condicional { get; set; }
        public string cod_equivalente { get; set; }
        public string tipo { get; set; }
        public string alm_registro { get; set; }
        public string nombres { get; set; }
        public string turno_alumno { get; set; }
        public string crr_descripcion { get; set; }
        public string mdl_codigo { get; set; }
        public string tur_horario { get; set; }
        public string pns_codigo { get; set; }
        public string crr_codigo { get; set; }

        public string mat_anclada { get; set; }
        public string mat_condicional { get; set; }
        public string aul_codigo { get; set; }
        public string mdu_fchInicio { get; set; }
        public string mdu_fchFinal { get; set; }
        public string Bimodular { get; set; }
        public string caracteristica { get; set; }
        public string sem_codigo { get; set; }
    }

    /// <summary>
    /// Row of the student-specific board. It adds enrollment-state fields such as debt, lock and
    /// pending-course counts to the base section data.
    /// </summary>
    public class fa_alumnosCartelera
    {
        public long Row_ { get; set; }
        public string mdu_codigo { get; set; }
        public string mat_codigo { get; set; }
        public string columna1 { get; set; }
        public string tur_descripcion { get; set; }
        public string grp_grupo { get; set; }
        public int grp_topeinscritos { get; set; }
        public int grp_nroinscritos { get; set; }
        public string mat_requisito { get; set; }
        public string estado { get; set; }
        public string mat_descripcion_condicional { get; set; }
        public string cod_equivalente { get; set; }
        public string tipo { get; set; }
        public string alm_registro { get; set; }
        public string nombre { get; set; }
        public string crr_descripcion { get; set; }
        public string mdl_codigo { get; set; }
        public string tur_horario { get; set; }
        public string pns_codigo { get; set; }
        public string crr_codigo { get; set; }
        public string aul_codigo { get; set; }
        public DateTime? mdu_fchinicio { get; set; }
        public DateTime? mdu_fchfinal { get; set; }
        public string bimodular { get; set; }
        public string sem_codigo { get; set; }

        public int electiva { get; set; }
        public int cant_elec { get; set; }
        public int mat_ven { get; set; }
        public string deriva { get; set; }
        public string inscrito { get; set; }
        public string reingresante { get; set; }
        public int mat_pen { get; set; }
        public bool bloqueado { get; set; }
        public decimal deuda { get; set; }
        public string mat_descripcion { get; set; }
        public bool bloque { get; set; }
        public string mat_anclada { get; set; }
        public int programadoApp { get; set; }
        public string mat_equivalente { get; set; }
    }

    /// <summary>
    /// Row type bound to the grid. Start and end dates are nullable DateTime, because
    /// ValidarSolicitudCambio converts mdu_fchInicio when computing days to start.
    /// </summary>
    public class fa_Cartelera
    {
        public long? Row_ { get; set; }
        public string mdu_codigo { get; set; }
        public string mat_codigo { get; set; }
        public string columna1 { get; set; }
        public string tur_descripcion { get; set; }
        public string grp_grupo { get; set; }
        public int grp_topeinscritos { get; set; }
        public int grp_nroinscritos { get; set; }
        public string estado { get; set; }
        public string mat_equivalente { get; set; }
        public string matdes_condicional { get; set; }
        public string cod_equivalente { get; set; }
        public string tipo { get; set; }
        public string alm_registro { get; set; }
        public string nombres { get; set; }
        public string turno_alumno { get; set; }
        public string crr_descripcion { get; set; }
        public string mdl_codigo { get; set; }
        public string tur_horario { get; set; }
        public string pns_codigo { get; set; }
        public string crr_codigo { get; set; }

        public string mat_anclada { get; set; }
        public string mat_condicional { get; set; }
        public string aul_codigo { get; set; }
        public DateTime? mdu_fchInicio { get; set; }
        public DateTime? mdu_fchFinal { get; set; }
        public string Bimodular { get; set; }
        public string caracteristica { get; set; }
        public string sem_codigo { get; set; }

        public int electiva { get; set; }
        public int cant_elec { get; set; }
        public string inscrito { get; set; }
        public string reingresante { get; set; }
        public int? mat_pen { get; set; }
        public bool bloqueado { get; set; }
        public decimal? deuda { get; set; }
        public string mat_descripcion { get; set; }
        public bool bloque { get; set; }
        public string mat_requisito { get; set; }
    }


    /// <summary>
    /// OData envelope. The rows arrive in "value", and the metadata URL is mapped from the dotted
    /// key.
    /// </summary>
    public class ODataCartelera
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<fa_Cartelera> value { get; set; }

    }

    public class ODataAlumnosCartelera
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<fa_alumnosCartelera> value { get; set; }

    }
    public class CustomStyle : DataGridStyle
    {
        public CustomStyle()
        {

        }
    }
    #endregion

    #region Metodos y Funciones
    public class ODataAlumnos
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<vt_alumnos?> value { get; set; }
    }


    public class ODataCuotas
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<vtplanes_Cuotas> value { get; set; }
    }
    #endregion

    public class ODataSemestre
    {
        public List<clsSemestre> value { get; set; }
    }
    /// <summary>
    /// Semester settings record. Its integer fields are returned by the server.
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
    /// <summary>
    /// This handler runs only the change-request check. A true result leads to no further action.
    /// </summary>
    private async void OnDataGridCellDoubleTapped2(object? sender, DataGridCellDoubleTappedEventArgs e)
    {
        
        if (await ValidarSolicitudCambio(e))
        {
        }
    }

    /// <summary>
    /// Double-tap on a schedule-board row. Rows marked as bloque are ignored. Otherwise the change
    /// rules are checked, then prerequisites, and navigation happens only if the loaded data
    /// validates.
    /// </summary>
    private async void OnDataGridCellDoubleTapped(object sender, DataGridCellDoubleTappedEventArgs e)
    {
        

        // Assumes the grid is bound to fa_Cartelera items. Any other row type gives null here.
        fa_Cartelera vFaCartelera = e.RowData as fa_Cartelera;


        if (vFaCartelera.bloque == false)
        {
            if (await ValidarSolicitudCambio(e))
            {
                // Prerequisite lookup for the tapped module, using the current attempt counter.
                // Only the first returned item is used.
                var NuevaRespuestaapi = _apiService.Programacion_Prerequisitos_new(vFaCartelera.mdu_codigo, vIntentos.Intento);
                if (NuevaRespuestaapi.Count > 0)
                {
                    // The user is loaded before sending data, so that valida() checks against the
                    // current account.
                    Alojamiento.cargausuario();
                    Alojamiento.enviaDatos(NuevaRespuestaapi[0]);
                    if (Alojamiento.valida())
                    {
                        // The navigation task is not awaited, so the handler returns right away.
                        _ = Shell.Current.GoToAsync("///frmProgramacionList");
                    }
                }
            }
        }
    }


    /// <summary>
    /// Decides whether a double-tapped section may go straight to enrollment. Returns true only
    /// when direct enrollment may continue. Returns false when the server allows no action for this
    /// course and day count, and also after the user confirms, cancels or fails the PIN. In those
    /// cases the caller does nothing more.
    /// </summary>
    private async Task<bool> ValidarSolicitudCambio(DataGridCellDoubleTappedEventArgs? e)
    {
        fa_Cartelera vFaCartelera = e.RowData as fa_Cartelera;

        // Uses the full clock time, so a start date 13 days away at midnight gives a span whose
        // Days is 12 when read in the afternoon. The whole-day figure sent to the server is
        // computed separately.
        TimeSpan vTSDiferencia = Convert.ToDateTime(vFaCartelera.mdu_fchInicio) - DateTime.Now;
        // Both dates are formatted as dd/MM/yyyy text before subtracting. The result is rounded
        // toward positive infinity, so a difference of 2.1 becomes 3 and 2.0 stays 2.
        int vIntDiasDiferencia = int.Parse(Decimal.Round(Convert.ToDecimal(Functions.EP_MetodosGlobales.SubtrackDates(DateTime.Now.ToString("dd/MM/yyyy"), Convert.ToDateTime(vFaCartelera.mdu_fchInicio).ToString("dd/MM/yyyy"))), 0, MidpointRounding.ToPositiveInfinity).ToString());
        var respuesta = _apiService.Cartputencial_select_opciones(vSettings.SGAServer, vFaCartelera.mat_codigo, vIntDiasDiferencia.ToString());
        // When both server flags are zero, the section can be neither enrolled nor changed, so the
        // tap is ignored.
        if (respuesta.auto_programar == 0 && respuesta.transaccionar == 0)
        {
            return false;
        }

        // Under 13 whole days before the start, a change is handled as a request rather than a
        // direct enrollment.
        if (vTSDiferencia.Days < 13)
        {
            FechaWs vftGen = fgenerarView();
            // Looks only for local active plan rows with nothing left to pay, for this module and
            // the current testigo id.
            List<cartera_planillas>? vCarPla = db.GetList<cartera_planillas>(s => s.montopagar == 0 && s.estado == true && s.codigo == vFaCartelera.mdu_codigo && s.testigoid == Convert.ToInt32(vftGen.TestigoId));

            // Indexing [0] assumes GetList returns a non-empty list when it is not null.
            if (vCarPla != null && vCarPla[0] != null)
            {
                var confirm = await _userDialogs.ConfirmAsync("¿Desea realizar el cambio seleccionado?", "Confirmación", "Si", "No");

                if (confirm == true)
                {
                    // Only Item1 of the modal's result is used. True means the PIN was accepted.
                    bool? result = (await _modalPinValidator.ShowAsync(_apiService, db, vSettings, "PIN de solicitud de cambio de sección", vCarPla[0])).Item1;

                    if (result == true)
                    {
                        // Records the change request on the server. The enrollment flow is not
                        // run, because processing continues server-side.
                        string? vStrMensajeTestigo = _apiService.insertarCarteraPlanillasTestigo(vFaCartelera.mdu_codigo, vSettings.cuenta, vSettings.dispositivo, Convert.ToInt32(vftGen.TestigoId));

                        await _userDialogs.AlertAsync("Su solicitud está siendo procesada, por favor vuelva a consultar la boleta de pago!", "Enhorabuena!", "OK");

                        // Returns false after a successful request, so the caller does not also
                        // run prerequisites and navigation.
                        return false;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Near the start date, but with no matching paid plan row, the tap falls through
                // to normal enrollment.
                return true;
            }
        }

        return true;
    }


}
