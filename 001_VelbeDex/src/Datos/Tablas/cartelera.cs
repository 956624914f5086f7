/*
 * sqlite-net row class whose properties are matched by name to the columns of a table or query
 * result; result columns with no matching property are skipped. It mixes strings with nullable
 * numbers, dates and flags, so every non-string value except Row_ can be null.
 */
using System;
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class cartelera
    {
        public long Row_ { get; set; }
        public string mdu_codigo { get; set; }
        public string mat_codigo { get; set; }
        public string columna1 { get; set; }
        public string tur_descripcion { get; set; }
        public string grp_grupo { get; set; }
        public int? grp_topeinscritos { get; set; }
        public int? grp_nroinscritos { get; set; }
        public string mat_requisito { get; set; }
        public string estado { get; set; }
        public string mat_equivalente { get; set; }
        public string mat_descripcion_condicional { get; set; }
        public string cod_equivalente { get; set; }
        public string tipo { get; set; }
        public string alm_registro { get; set; }
        public string nombre { get; set; }
        public string crr_descripcion { get; set; }
        public string mdl_codigo { get; set; }
        public string tur_horario { get; set; }
        public string pns_codigo { get; set; }
        public string crr_codigo { get; set; }
        public string aul_codigo { get; set; }
        public DateTime? mdu_fchinicio { get; set; }
        public DateTime? mdu_fchfinal { get; set; }
        public string bimodular { get; set; }
        public string sem_codigo { get; set; }
        public string electiva { get; set; }
        public int? cant_elec { get; set; }
        /// <summary>
        /// mat_ven and deuda are decimal?, which sqlite-net stores in a REAL column, so their
        /// values pass through double and keep about 15 significant digits.
        /// </summary>
        public decimal? mat_ven { get; set; }
        public string deriva { get; set; }
        public string inscrito { get; set; }
        public string reingresante { get; set; }
        public int? mat_pen { get; set; }
        /// <summary>
        /// bloqueado and bloque are bool?, stored as 1, 0 or NULL.
        /// </summary>
        public bool? bloqueado { get; set; }
        public decimal? deuda { get; set; }
        public string mat_descripcion { get; set; }
        public bool? bloque { get; set; }
        public string mat_anclada { get; set; }
    }
}
