using System;

namespace VelbeDex.Datos.Tablas
{
    /// <summary>
    /// Request for a student's semester offer, posted to Api/sol_cartelera.
    /// </summary>
    public class sol_cartelera
    {
        public string alm_registro { get; set; }
        public string sem_codigo { get; set; }
        public DateTime trn_fecha { get; set; }
    }

    /// <summary>
    /// One chosen subject of an enrolment, posted to Api/grupos_detalles.
    /// </summary>
    public class grupos_detalles
    {
        public string alm_registro { get; set; }
        public string sem_codigo { get; set; }
        public string mat_codigo { get; set; }
        public string mdu_codigo { get; set; }
        public string grp_grupo { get; set; }
        public string grp_operadorreg { get; set; }
        public int orden { get; set; }
    }

    /// <summary>
    /// Header that closes an enrolment, posted to Api/grupos_detallesHD after its subjects.
    /// </summary>
    public class gruposDetallesHD
    {
        public string alm_registro { get; set; }
        public string sem_codigo { get; set; }
    }
}
