using System;

namespace VelbeDex.Datos.Tablas
{
    /// <summary>
    /// One instalment of the payment plan shown with an enrolment summary; the text columns are
    /// what the grid shows, fechat and valort the same values typed.
    /// </summary>
    public class planPagosDT
    {
        public string alm_registro { get; set; }
        public string sem_codigo { get; set; }
        public int cuota { get; set; }
        public string fecha { get; set; }
        public string valor { get; set; }
        public DateTime fechat { get; set; }
        public decimal valort { get; set; }
    }
}
