using SQLite;

namespace VelbeDex.Datos.Tablas
{
    /// <summary>
    /// An out-of-class consultation kept on the phone until it is uploaded; token tells its
    /// upload state (UP, UPSINCRO, DOWNSINCRO).
    /// </summary>
    public class Extra_aula
    {
        [PrimaryKey, AutoIncrement]
        public int Clave { get; set; }
        public int idcondo { get; set; }
        public string alm_registro { get; set; }
        public string agd_codigo { get; set; }
        public string agd_docente { get; set; }
        public int nro_consulta { get; set; }
        public int estado { get; set; }
        public string token { get; set; }
    }

    /// <summary>
    /// The reduced shape a consultation query maps onto.
    /// </summary>
    public class Extra_aulaMini
    {
    }
}
