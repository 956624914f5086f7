/*
 * sqlite-net row class with non-nullable int counts and a DateTime fecha, so unset fields insert
 * as 0 and DateTime.MinValue.
 */
using System;
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class Cnd_ParqueoRes
    {
        public int id { get; set; }
        public DateTime fecha { get; set; }
        public int capacidad { get; set; }
        public int ingresos { get; set; }
        public int salidas { get; set; }
    }
}
