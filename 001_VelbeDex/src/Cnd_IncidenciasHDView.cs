/*
 * Row shape for SQLite-net with a subset of the incident fields. It keeps the ids, type
 * descriptions, dates, Estado and images, drops the str_aux and int_aux slots and the area
 * strings, and adds an idRespon1 integer. Publico and Token start empty, and the other strings
 * start null.
 */
using Newtonsoft.Json;
using SQLite;

namespace VelbeDex
{
    public class Cnd_IncidenciasHDView
    {
        /// <summary>
        /// Assigned by SQLite on insert, like the Clave of the DT row.
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Clave { get; set; }
        public int IdCondo { get; set; }
        public int IdCont { get; set; }
        public int IdIncidencia { get; set; }
        public int IdTipo { get; set; }
        public string Descrip_Tipo { get; set; }
        public int IdSubTipo { get; set; }
        public string Descrip_SubTipo { get; set; }
        public string Titulo { get; set; }
        public string Fecha { get; set; }
        public string Imagen1 { get; set; }
        public int Estado { get; set; }
        public int IdIncidenciaIdCont { get; set; } 
        public byte[] ImageFile { get; set; }
        public string FechaFin { get; set; }

        public byte[] Imagen2 { get; set; }
        public byte[] Imagen3 { get; set; }
        public byte[] Imagen4 { get; set; }
        public byte[] Imagen5 { get; set; }
        public byte[] Imagen6 { get; set; }

        public string Publico { get; set; } = "";
        public string Token { get; set; } = "";
        public int idRespon1 { get; set; }
    }
}
