/*
 * Holds one Tipo string, which starts null despite its non-nullable type.
 */
namespace VelbeDex
{
    public class adOrganiTipo
    {
        public string Tipo { get; set; } = null!;
    }
}
