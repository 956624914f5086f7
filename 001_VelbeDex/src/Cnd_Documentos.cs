/*
 * Plain property bag with no database attributes. The Carpeta, Carpeta_1 and Carpeta_2 strings
 * start null, the other strings start empty, and Fec_Publicacion holds DateTime.MinValue until
 * set.
 */
namespace VelbeDex
{
    public class Cnd_Documentos
    {
        public int IdCondominio { get; set; }
        public DateTime Fec_Publicacion { get; set; }
        public string NombreArchivo { get; set; } = "";
        public string Extension { get; set; } = "";
        public string Descripcion { get; set; } = "";
        public string Carpeta { get; set; } = null!;
        public int Descargado { get; set; }
        public int Size { get; set; }
        public int Clave { get; set; }
        public string Carpeta_1 { get; set; } = null!;
        public string Carpeta_2 { get; set; } = null!;
        public int item { get; set; }
        public int estado { get; set; }        
    }
}
