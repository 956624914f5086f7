/*
 * sqlite-net row class for the Investigacion table, with the survey header columns and three int
 * columns, d8_5_1 to d8_5_3. All value-type columns are non-nullable, so unset values insert as 0.
 */
using System;
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class Investigacion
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
        public int d8_5_1 { get; set; }
        public int d8_5_2 { get; set; }
        public int d8_5_3 { get; set; }
    }
}
