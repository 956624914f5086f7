namespace VelbeDex.Datos.Tablas
{
    /// <summary>
    /// A student's (or staff member's) record as the backend's vt_alumnos view returns it. Tipo
    /// orders a person's rows and carries the role code.
    /// </summary>
    public class vt_alumnos
    {
        public string alm_registro { get; set; }
        public string agd_codigo { get; set; }
        public string agd_docnro { get; set; }
        public string NOMBRE { get; set; }
        public string crr_codigo { get; set; }
        public string crr_descripcion { get; set; }
        public string mdl_codigo { get; set; }
        public string mdl_descripcion { get; set; }
        public string pns_codigo { get; set; }
        public string sca_codigo { get; set; }
        public string sem_primera_materia { get; set; }
        public string tccp_codigo { get; set; }
        public string tstd_descripcion { get; set; }
        public decimal mat_costo { get; set; }
        public decimal desc_recargo { get; set; }
        public int Tipo { get; set; }
    }

    /// <summary>
    /// One instalment of a fee plan.
    /// </summary>
    public class vtplanes_Cuotas
    {
        public string tccp_codigo { get; set; }
        public string sca_codigo { get; set; }
        public string mdl_codigo { get; set; }
        public int nro_cuota { get; set; }
        public decimal monto { get; set; }
    }
}
