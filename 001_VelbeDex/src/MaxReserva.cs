/*
 * Same single-integer Clave shape as MaxClaveDT, zero until assigned.
 */
namespace VelbeDex
{
    public class MaxReserva
    {
        public int Clave { get; set; }
    }
}
