/*
 * sqlite-net row class whose columns are all strings, including agd_docente, which the survey
 * classes hold as int. Values passed between them need converting.
 */
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class dt_alumnos_materias_docentes
    {
        public string sem_codigo { get; set; }
        public string mdu_codigo { get; set; }
        public string alm_registro { get; set; }
        public string mat_codigo { get; set; }
        public string mat_descripcion { get; set; }
        public string grp_grupo { get; set; }
        public string tur_horario { get; set; }
        public string docente { get; set; }
        public string aul_codigo { get; set; }
        public string agd_docente { get; set; }
        public string linkwp { get; set; }
    }
}
