using SQLite;

namespace VelbeDex.Datos.Tablas
{
    /// <summary>
    /// The logged-in user's row of the local Temporal table (one row; the login writes it). The
    /// column names differ in case from some properties (idCont, Nombre, TPerso); SQLite-net maps
    /// them without regard to case.
    /// </summary>
    public class Temporal
    {
        public int IDcont { get; set; }
        public string NOMBRE { get; set; }
        public string Email { get; set; }
        public int Ingreso { get; set; }
        public int idCondominio { get; set; }
        public int idTorre { get; set; }
        public int Piso { get; set; }
        public int Depto { get; set; }
        public string NombreCondominio { get; set; }
        public string NombreTorre { get; set; }
        public int Tperso { get; set; }
        public int Telefono { get; set; }
        public string alm_registro { get; set; }
        public string agd_codigo { get; set; }
        public string agd_telf1 { get; set; }
        public string agd_telf2 { get; set; }
        public string crr_codigo { get; set; }
        public string crr_descripcion { get; set; }
        public string pns_codigo { get; set; }
        public string mdl_codigo { get; set; }
        public int DuracionCita { get; set; }
        public int CantidadDiasNotificaciones { get; set; }
        public int CantidadConsultas { get; set; }
    }
}
