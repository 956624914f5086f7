/*
 * sqlite-net maps this row class to a table named after the class, with each public property a
 * column of the same name. Besides string columns such as alm_registro, mat_codigo and grp_grupo,
 * it carries forty nullable boolean columns, d1 through d40, and a nullable timestamp, fechatrx.
 * No member has behavior, so callers decide how the flags are read and set.
 */
using System;
using SQLite;

namespace VelbeDex.Datos.Tablas {
    public class Asistencia_Alumnos_Web_Bloqueos
    {
        public int id {
            get; set;
        }
        public int? lin {
            get; set;
        }
        public string agd_codigoJefe {
            get; set;
        }
        public string agd_codigoDocente {
            get; set;
        }
        public string alm_registro {
            get; set;
        }
        public string alm_nombre {
            get; set;
        }
        public string sem_codigo {
            get; set;
        }
        public string mat_codigo {
            get; set;
        }
        public string grp_grupo {
            get; set;
        }
        public int? fs {
            get; set;
        }
        public int? fj {
            get; set;
        }
        public string bq {
            get; set;
        }
        /// <summary>
        /// Each of d1 through d40 is bool?. sqlite-net stores it as integer 1 or 0, and null as
        /// NULL, so it has three states; a reader that wants null treated as false must do that
        /// itself.
        /// </summary>
        public bool? d1 {
            get; set;
        }
        public bool? d2 {
            get; set;
        }
        public bool? d3 {
            get; set;
        }
        public bool? d4 {
            get; set;
        }
        public bool? d5 {
            get; set;
        }
        public bool? d6 {
            get; set;
        }
        public bool? d7 {
            get; set;
        }
        public bool? d8 {
            get; set;
        }
        public bool? d9 {
            get; set;
        }
        public bool? d10 {
            get; set;
        }
        public bool? d11 {
            get; set;
        }
        public bool? d12 {
            get; set;
        }
        public bool? d13 {
            get; set;
        }
        public bool? d14 {
            get; set;
        }
        public bool? d15 {
            get; set;
        }
        public bool? d16 {
            get; set;
        }
        public bool? d17 {
            get; set;
        }
        public bool? d18 {
            get; set;
        }
        public bool? d19 {
            get; set;
        }
        public bool? d20 {
            get; set;
        }
        public bool? d21 {
            get; set;
        }
        public bool? d22 {
            get; set;
        }
        public bool? d23 {
            get; set;
        }
        public bool? d24 {
            get; set;
        }
        public bool? d25 {
            get; set;
        }
        public bool? d26 {
            get; set;
        }
        public bool? d27 {
            get; set;
        }
        public bool? d28 {
            get; set;
        }
        public bool? d29 {
            get; set;
        }
        public bool? d30 {
            get; set;
        }
        public bool? d31 {
            get; set;
        }
        public bool? d32 {
            get; set;
        }
        public bool? d33 {
            get; set;
        }
        public bool? d34 {
            get; set;
        }
        public bool? d35 {
            get; set;
        }
        public bool? d36 {
            get; set;
        }
        public bool? d37 {
            get; set;
        }
        public bool? d38 {
            get; set;
        }
        public bool? d39 {
            get; set;
        }
        public bool? d40 {
            get; set;
        }
        /// <summary>
        /// fechatrx is DateTime?. Null stays NULL, and a set value is stored in the form chosen by
        /// the connection's DateTime option.
        /// </summary>
        public DateTime? fechatrx {
            get; set;
        }
    }
}
