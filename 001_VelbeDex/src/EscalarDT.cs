/*
 * Holds three integers, IdIncidencia, IdIncidenciaIdCont and Clave, each zero until set.
 */
namespace VelbeDex
{
    public class EscalarDT
    {
        public int IdIncidencia { get; set; }
        public int IdIncidenciaIdCont { get; set; }
        public int Clave { get; set; }
    }
}
