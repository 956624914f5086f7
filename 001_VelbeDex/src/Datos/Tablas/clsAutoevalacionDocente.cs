/*
 * sqlite-net row class for clsAutoevalacionDocente, with the survey header columns followed by
 * twenty-five int columns, d3_1_1 to d3_5_25. The last number in each name runs from 1 to 25
 * across the groups, while the middle number changes at 11, 13, 15 and 20.
 */
using System;
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class clsAutoevalacionDocente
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
        /// All of these are plain int, so a missing value cannot be told apart from 0. Renaming the
        /// class would change the table it maps to, since no Table attribute fixes the name.
        /// </summary>
        public int d3_1_1 { get; set; }
        public int d3_1_2 { get; set; }
        public int d3_1_3 { get; set; }
        public int d3_1_4 { get; set; }
        public int d3_1_5 { get; set; }
        public int d3_1_6 { get; set; }
        public int d3_1_7 { get; set; }
        public int d3_1_8 { get; set; }
        public int d3_1_9 { get; set; }
        public int d3_1_10 { get; set; }
        public int d3_2_11 { get; set; }
        public int d3_2_12 { get; set; }
        public int d3_3_13 { get; set; }
        public int d3_3_14 { get; set; }
        public int d3_4_15 { get; set; }
        public int d3_4_16 { get; set; }
        public int d3_4_17 { get; set; }
        public int d3_4_18 { get; set; }
        public int d3_4_19 { get; set; }
        public int d3_5_20 { get; set; }
        public int d3_5_21 { get; set; }
        public int d3_5_22 { get; set; }
        public int d3_5_23 { get; set; }
        public int d3_5_24 { get; set; }
        public int d3_5_25 { get; set; }
    }
}
