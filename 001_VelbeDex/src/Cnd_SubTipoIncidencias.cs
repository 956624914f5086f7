/*
 * Property bag tying an idSubTipo and its description to an idTipo and an idCondo. Descrip_SubTipo
 * starts null.
 */
namespace VelbeDex
{
    public class Cnd_SubTipoIncidencias
    {
        public int Clave { get; set; }
        public int idTipo { get; set; }
        public int idSubTipo { get; set; }
        public string Descrip_SubTipo { get; set; }
        public int idCondo { get; set; }
        public int estado { get; set; }
    }
}
