/*
 * sqlite-net row class for UsoPlataforma, with the shared survey header columns and a single int
 * d7_1_1. Every value-type column is non-nullable, so unset values insert as 0 or
 * DateTime.MinValue.
 */
using System;
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class UsoPlataforma
    {
        public int idClave { get; set; }
        public int idTipo { get; set; }
        public DateTime fecha { get; set; }
        public int agd_docente { get; set; }
        public string agd_evaluador { get; set; }
        public string horario { get; set; }
        public string crr_codigo { get; set; }
        public string sem_codigo { get; set; }
        public int modulo { get; set; }
        public string mat_codigo { get; set; }
        public string grp_grupo { get; set; }
        public int estado { get; set; }
        public int d7_1_1 { get; set; }
    }
}
