/*
 * Same shape as EscalarDT, but with the key named cndClave.
 */
namespace VelbeDex
{
    public class EscalarHD
    {
        public int IdIncidencia { get; set; }
        public int IdIncidenciaIdCont { get; set; }
        public int cndClave { get; set; }
    }
}
