namespace VelbeDex.Datos.Tablas
{
    /// <summary>
    /// Flattened copy of the board row in which several flags and the debt are stored as text or
    /// int.
    /// </summary>
    public class ProgramacionTmp
    {
        public int Row_ { get; set; }
        public string mdu_codigo { get; set; }
        public string mat_codigo { get; set; }
        public string columna1 { get; set; }
        public string tur_descripcion { get; set; }
        public string grp_grupo { get; set; }
        public int grp_topeinscritos { get; set; }
        public int grp_nroinscritos { get; set; }
        public string estado { get; set; }
        public string mat_equivalente { get; set; }
        public string matdes_condicional { get; set; }
        public string cod_equivalente { get; set; }
        public string tipo { get; set; }
        public string alm_registro { get; set; }
        public string nombres { get; set; }
        public string turno_alumno { get; set; }
        public string crr_descripcion { get; set; }
        public string mdl_codigo { get; set; }
        public string tur_horario { get; set; }
        public string pns_codigo { get; set; }
        public string crr_codigo { get; set; }

        public string mat_anclada { get; set; }
        public string mat_condicional { get; set; }
        public string aul_codigo { get; set; }
        public string mdu_fchInicio { get; set; }
        public string mdu_fchFinal { get; set; }
        public string Bimodular { get; set; }
        public string caracteristica { get; set; }
        public string sem_codigo { get; set; }

        public int electiva { get; set; }
        public int cant_elec { get; set; }
        public string inscrito { get; set; }
        public string reingresante { get; set; }
        public int mat_pen { get; set; }
        public string bloqueado { get; set; }
        public int deuda { get; set; }
        public string mat_descripcion { get; set; }
        public string bloque { get; set; }
        public string mat_requisito { get; set; }
    }
}
