/*
 * Plain property bag. Codigo, Descripcion and CodPadre start empty, while CodSub starts null
 * through the null-forgiving initializer.
 */
namespace VelbeDex
{
    public class Cnd_Directorios
    {
        public int IdCondominio { get; set; }
        public int Clave { get; set; }
        public string Codigo { get; set; } = "";
        public string Descripcion { get; set; } = "";
        public string CodPadre { get; set; } = "";
        public int Nivel { get; set; }
        public string CodSub { get; set; } = null!;
        public int Estado { get; set; }        
    }
}
