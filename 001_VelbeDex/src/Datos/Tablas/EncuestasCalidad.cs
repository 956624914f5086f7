/*
 * sqlite-net row class for EncuestasCalidad, with the header columns shared by the other survey
 * classes followed by d, e and free-text columns. All numbers and the date are nullable, so NULL
 * columns round-trip as null.
 */
using System;
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class EncuestasCalidad
    {
        public int idClave { get; set; }
        public int? idTipo { get; set; }
        public DateTime? fecha { get; set; }
        public int? agd_docente { get; set; }
        public string agd_evaluador { get; set; }
        public string horario { get; set; }
        public string crr_codigo { get; set; }
        public int? modulo { get; set; }
        public string mat_codigo { get; set; }
        public string sem_codigo { get; set; }
        public string grp_grupo { get; set; }
        public string tema { get; set; }
        public int? estudiantes { get; set; }
        public int? estado { get; set; }
        /// <summary>
        /// Column types follow the names only loosely. d231, d238, d241 and d242 are strings while
        /// most d columns are int?, and e219 and e251 are strings next to the int? d219 and d251.
        /// Code that fills this class must match each property's type.
        /// </summary>
        public string d231 { get; set; }
        public int? d211 { get; set; }
        public int? d212 { get; set; }
        public int? d213 { get; set; }
        public int? d214 { get; set; }
        public int? d215 { get; set; }
        public int? d216 { get; set; }
        public int? d217 { get; set; }
        public int? d218 { get; set; }
        public int? d219 { get; set; }
        public string e219 { get; set; }
        public int? d2110 { get; set; }

        public int? d221 { get; set; }
        public int? d222 { get; set; }
        public int? d223 { get; set; }


        public int? d232 { get; set; }
        public int? d233 { get; set; }
        public int? d234 { get; set; }
        public int? d235 { get; set; }
        public int? d236 { get; set; }
        public int? d237 { get; set; }
        public string d238 { get; set; }
        public int? d251 { get; set; }
        public string e251 { get; set; }
        public string d241 { get; set; }
        public string d242 { get; set; }
    }
}
