/*
 * sqlite-net row class with the shared survey header columns and one int, d6_4_1. No Table
 * attribute is given, so the table name is clsAsisteCapacitaciones, and unset ints insert as 0.
 */
using System;
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class clsAsisteCapacitaciones
    {
        public int idClave {get; set;}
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
        public int d6_4_1 { get; set; }
    }
}
