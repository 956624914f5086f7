namespace VelbeDex.Datos.Tablas
{
    /// <summary>
    /// A survey question. idTipo is the survey, and idTipo, idDimension and nroPregunta written
    /// one after the other form the key a form reacts to.
    /// </summary>
    public class vtPreguntas
    {
        public int idTipo { get; set; }
        public int idDimension { get; set; }
        public int nroPregunta { get; set; }
        public int Orden { get; set; }
        public string Pregunta { get; set; }
    }

    /// <summary>
    /// A teacher with his chief for a semester, and the class he gives.
    /// </summary>
    public class vt_docentes_jefes_semestre
    {
        public string agd_jefe { get; set; }
        public string agd_docente { get; set; }
        public string sem_codigo { get; set; }
        public string docente { get; set; }
        public string mdu_codigo { get; set; }
        public string mat_codigo { get; set; }
        public string mat_descripcion { get; set; }
        public string grp_grupo { get; set; }
        public string tur_horario { get; set; }
        public string aul_codigo { get; set; }
    }
}
