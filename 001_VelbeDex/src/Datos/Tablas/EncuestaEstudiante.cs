/*
 * sqlite-net row class for one EncuestaEstudiante row. Every numeric and date column is nullable,
 * so a row read with NULL values loads as null instead of falling back to 0 or DateTime.MinValue.
 */
using System;
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class EncuestaEstudiante
    {
        public int idClave { get; set; }
        public int? idTipo { get; set; }
        public DateTime? fecha { get; set; }
        public int? agd_docente { get; set; }
        public string agd_evaluador { get; set; }
        public string horario { get; set; }
        public string crr_codigo { get; set; }
        public string sem_codigo { get; set; }
        public int? modulo { get; set; }
        public string mat_codigo { get; set; }
        public string grp_grupo { get; set; }
        public int? estado { get; set; }
        /// <summary>
        /// The d columns are int? except d1102, which is a string. sqlite-net matches columns by
        /// name, so d141 sitting out of sequence among them has no effect on mapping.
        /// </summary>
        public int? d111 { get; set; }
        public int? d112 { get; set; }
        public int? d113 { get; set; }
        public int? d114 { get; set; }
        public int? d115 { get; set; }
        public int? d116 { get; set; }
        public int? d141 { get; set; }
        public int? d117 { get; set; }
        public int? d121 { get; set; }
        public int? d131 { get; set; }
        public int? d132 { get; set; }
        public int? d118 { get; set; }
        public int? d1101 { get; set; }
        public string d1102 { get; set; }
    }
}
