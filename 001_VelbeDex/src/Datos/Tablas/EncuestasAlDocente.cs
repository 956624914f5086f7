/*
 * sqlite-net row class with the same columns and types as clsEncuestasAlDocente. With no Table
 * attribute, it maps to a table named EncuestasAlDocente rather than that class's table.
 */
using System;
using SQLite;

namespace VelbeDex.Datos.Tablas
{ 
    public class EncuestasAlDocente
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
        /// <summary>
        /// All d4_ columns and the header numbers are plain int, so unset ones are written as 0,
        /// and the class cannot represent a missing value as distinct from 0.
        /// </summary>
        public int d4_1_1 { get; set; }
        public int d4_1_2 { get; set; }
        public int d4_2_3 { get; set; }
        public int d4_3_4 { get; set; }
        public int d4_4_5 { get; set; }
        public int d4_4_6 { get; set; }
        public int d4_4_7 { get; set; }
        public int d4_4_8 { get; set; }
        public int d4_5_9 { get; set; }
        public int d4_5_10 { get; set; }
        public int d4_5_11 { get; set; }
        public int d4_5_12 { get; set; }
        public int d4_5_13 { get; set; }
        public int d4_5_14 { get; set; }
    }
}
