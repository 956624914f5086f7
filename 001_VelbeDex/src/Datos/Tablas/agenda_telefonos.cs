/*
 * sqlite-net row class: agd_id is a 64-bit long, and trn_fecha is kept as plain text.
 */
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class agenda_telefonos
    {
        public long agd_id { get; set; }
        public string agd_codigo { get; set; }
        public string telefono { get; set; }
        public string trn_fecha { get; set; }
    }
}
