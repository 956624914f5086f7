/*
 * sqlite-net row class mapping Cnd_TipoIncidencias columns by name. Every value-type column is a
 * plain int and defaults to 0.
 */
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class Cnd_TipoIncidencias
    {
        public int Clave { get; set; }
        public int idTipo { get; set; }
        public int idCondo { get; set; }
        public string Descrip_Tipo { get; set; }
        public int estado { get; set; }
    }
}
