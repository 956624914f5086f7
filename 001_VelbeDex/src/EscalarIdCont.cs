/*
 * Holds a single IdIncidenciaIdCont integer, which is zero until set.
 */
namespace VelbeDex
{
    public class EscalarIdCont
    {
        public int IdIncidenciaIdCont { get; set; }
    }
}
