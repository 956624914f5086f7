/*
 * Row shape for SQLite-net in which each public property maps to a column of the same name, and
 * Clave is the key the database assigns on insert. Images come in two forms: Imagen1 is a string,
 * and Imagen2 to Imagen6 are byte arrays. Titulo, Descripcion, Notas, Imagen1, both descriptions,
 * Publico and Token start empty, while Fecha, FechaFin and the five str_aux strings start null.
 */
using Newtonsoft.Json;
using SQLite;

namespace VelbeDex
{
    public class Cnd_IncidenciasDT
    {
        public int IdCondo { get; set; }
        public int IdCont { get; set; }
        public int IdIncidencia { get; set; }
        public int IdIncidenciaIdCont { get; set; }

        public int IdAdmin { get; set; }
        public int IdRespon { get; set; }
        public int IdRespon1 { get; set; }
        public int rIdRespon1 { get; set; }
        public string Titulo { get; set; } = "";
        public string Descripcion { get; set; } = "";
        public string Notas { get; set; } = "";

        public int Estado { get; set; }
        public string Fecha { get; set; }
        public byte[] Imagen2 { get; set; }
        public byte[] Imagen3 { get; set; }
        public string Imagen1 { get; set; } = "";
        public int IdTipo { get; set; }
        public string Descrip_Tipo { get; set; } = "";
        public int IdSubTipo { get; set; }
        public string Descrip_SubTipo { get; set; } = "";
        /// <summary>
        /// With AutoIncrement, SQLite-net leaves this column out of the insert and lets SQLite pick
        /// the value, so a zero Clave on a new row is expected and does not clash with an existing
        /// row.
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Clave { get; set; }
        public string FechaFin { get; set; }
        public byte[] Imagen4 { get; set; }
        public byte[] Imagen5 { get; set; }
        public byte[] Imagen6 { get; set; }
        public string str_aux1 { get; set; }
        public string str_aux2 { get; set; }
        public string str_aux3 { get; set; }
        public string str_aux4 { get; set; }
        public string str_aux5 { get; set; }
        public int int_aux1 { get; set; }
        public int int_aux2 { get; set; }
        public int int_aux3 { get; set; }
        public int int_aux4 { get; set; }
        public int int_aux5 { get; set; }
        public string Publico { get; set; } = "";
        public string Token { get; set; } = "";
    }
}
