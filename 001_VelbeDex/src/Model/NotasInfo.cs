namespace VelbeDex.Model
{
    /// <summary>
    /// One student's partial grades in a group, as the backend's vt_alumnos_parciales view returns
    /// them. Property names must match the OData JSON field names for deserialization to fill them.
    /// </summary>
    public class NotasInfo
    {
        public string sem_codigo { get; set; }
        public string mdu_codigo { get; set; }
        public string alm_registro { get; set; }
        public string alm_nombre { get; set; }
        public string mat_codigo { get; set; }
        public string mat_descripcion { get; set; }
        public string grp_grupo { get; set; }
        public int p1 { get; set; }
        public int p2 { get; set; }
        public int tp { get; set; }
        public int pf { get; set; }
        public int ef { get; set; }
        public int nf { get; set; }
    }
}
