/*
 * sqlite-net row class for the Cnd_Parqueo table. fecha and fecha_trx are strings, so dates are
 * stored as the given text and compare as text, not as points in time.
 */
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class Cnd_Parqueo
    {
        public int clave { get; set; }
        public int? agd_seguridad { get; set; }
        public string alm_registro { get; set; }
        public string alm_nombre { get; set; }
        public string placa { get; set; }
        public string fecha { get; set; }
        public string fecha_trx { get; set; }
        public string observacion { get; set; }
        public string marca { get; set; }
        public string modelo { get; set; }
        public string tipoauto { get; set; }
        public string token { get; set; }
        public string movto { get; set; }
        public string movtosalida { get; set; }
        public int id { get; set; }
    }
}
