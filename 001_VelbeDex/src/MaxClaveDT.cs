/*
 * Single-column shape with one integer, Clave, which is zero until assigned.
 */
namespace VelbeDex
{
    public class MaxClaveDT
    {
        public int Clave { get; set; }
    }
}
