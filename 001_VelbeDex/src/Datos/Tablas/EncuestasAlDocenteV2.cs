using System;

namespace VelbeDex.Datos.Tablas
{
    /// <summary>
    /// A student's evaluation of a teacher (idTipo 12), nine answers d1 to d9. Self-evaluations
    /// (AutoEvaluacionDocenteV2) are read back in this shape too.
    /// </summary>
    public class EncuestasAlDocenteV2
    {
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
        public int d1 { get; set; }
        public int d2 { get; set; }
        public int d3 { get; set; }
        public int d4 { get; set; }
        public int d5 { get; set; }
        public int d6 { get; set; }
        public int d7 { get; set; }
        public int d8 { get; set; }
        public int d9 { get; set; }
    }

    /// <summary>
    /// A teacher's self-evaluation (idTipo 11): the same entity with eighteen answers, d1 to d18.
    /// </summary>
    public class clsAutoevalacionDocenteV2 : EncuestasAlDocenteV2
    {
        public int d10 { get; set; }
        public int d11 { get; set; }
        public int d12 { get; set; }
        public int d13 { get; set; }
        public int d14 { get; set; }
        public int d15 { get; set; }
        public int d16 { get; set; }
        public int d17 { get; set; }
        public int d18 { get; set; }
    }
}
