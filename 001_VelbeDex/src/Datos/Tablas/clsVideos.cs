/*
 * sqlite-net row class for clsVideos. estado and orden are plain ints, so a row inserted without
 * them stores 0 in both.
 */
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class clsVideos
    {
        public int id { get; set; }
        public string texto { get; set; }
        public string descripcion { get; set; }
        public string direccion { get; set; }
        public int idempresa { get; set; }
        public int estado { get; set; }
        public int orden { get; set; }
        public string enlace { get; set; }
    }
}
