/*
 * sqlite-net row class for EncuestasCalidadV2, with the same header columns as EncuestasCalidad
 * but with non-nullable int and DateTime. A NULL cannot be represented, so unset values are
 * written as 0 or DateTime.MinValue.
 */
using System;
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class EncuestasCalidadV2
    {
        public int idClave { get; set; }
        public int idTipo { get; set; }
        public DateTime fecha { get; set; }
        public int agd_docente { get; set; }
        public string agd_evaluador { get; set; }
        public string horario { get; set; }
        public string crr_codigo { get; set; }
        public int modulo { get; set; }
        public string mat_codigo { get; set; }
        public string sem_codigo { get; set; }
        public string grp_grupo { get; set; }
        public string tema { get; set; }
        public int estudiantes { get; set; }
        public int estado { get; set; }
        /// <summary>
        /// d2, h4, h13, d14 and d15 are strings, and the other short-named columns are int, so
        /// incoming values must be converted to the matching type before assignment.
        /// </summary>
        public string d2 { get; set; }
        public int d3 { get; set; }
        public string h4 { get; set; }
        public int d5 { get; set; }
        public int d6 { get; set; }
        public int d7 { get; set; }
        public int d8 { get; set; }
        public int d9 { get; set; }
        public int d10 { get; set; }
        public int d11 { get; set; }
        public int b12 { get; set; }
        public string h13 { get; set; }
        public string d14 { get; set; }
        public string d15 { get; set; }
    }
}
