/*
 * Property bag pairing a Parametro name with its Valor string. Abreviatura starts null, while the
 * other strings start empty.
 */
namespace VelbeDex
{
    public class Cnd_ParamCondo
    {
        public int IdCondominio { get; set; }
        public string Abreviatura { get; set; }
        public string Parametro { get; set; } = "";
        public string Valor { get; set; } = "";
        public string Descripcion { get; set; } = "";
        public int Descargado { get; set; }
        public int Clave { get; set; }
    }
}
