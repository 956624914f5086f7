/*
 * Single-column shape with one integer, cndClave, which is zero until assigned.
 */
namespace VelbeDex
{
    public class MaxClave
    {
        public int cndClave { get; set; }
    }
}
