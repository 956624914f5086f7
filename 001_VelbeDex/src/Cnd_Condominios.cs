/*
 * Property bag with nullable integer ids and two name strings that start null despite their
 * non-nullable type.
 */
namespace VelbeDex
{
    public class Cnd_Condominios
    {
        public int Clave { get; set; }
        public int? idCondominio { get; set; }
        public string NombreCondominio { get; set; } = null!;
        public int? idTorre { get; set; }
        public string NombreTorre { get; set; } = null!;
        public int? Estado { get; set; }
    }
}
