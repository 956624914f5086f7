/*
 * Plain property bag whose strings mostly start empty. FechaTrx, FechaReg and Descrip_SubTipo have
 * no initializer and start null, as does the Imagen byte array. tieneImagen is a separate integer,
 * and nothing here keeps it in step with Imagen.
 */
namespace VelbeDex
{
    public class Cnd_Notificaciones
    {
        public int IdCondominio { get; set; }
        public int Clave { get; set; }
        public string Descripcion { get; set; } = "";
        public string Titulo { get; set; } = "";
        public string Lugar { get; set; } = "";
        public string Origen { get; set; } = "";

        public int idCont { get; set; }
        public int idTipo { get; set; }
        public int tieneImagen { get; set; }
        public string Materia { get; set; } = "";
        public string SiglaMateria { get; set; } = "";
        public string Docente { get; set; } = "";
        public string Aula { get; set; } = "";
        public string AFecha { get; set; } = "";
        public int idSubTipo { get; set; }
        /// <summary>
        /// Both dates are kept as strings, so their format is set by whatever fills them.
        /// </summary>
        public string FechaTrx { get; set; }
        public string FechaReg { get; set; }
        public string Horario { get; set; } = "";
        public string Objeto { get; set; } = "";
        public byte[] Imagen { get; set; }
        public int idIncidencia { get; set; }
        public int Estado { get; set; }
        public string Descrip_SubTipo { get; set; }
    }
}
