/*
 * Carries the same properties, in the same order, as Cnd_IncidenciasHD, but nothing marks cndClave
 * as a key. Without the PrimaryKey and AutoIncrement attributes, SQLite-net treats it as an
 * ordinary column.
 */
using Newtonsoft.Json;
using SQLite;

namespace VelbeDex
{
    public class Cnd_IncidenciasHDBis
    {
        /// <summary>
        /// A plain column here, so on insert its current value is written, zero unless set, instead
        /// of being left for the database to assign.
        /// </summary>
        public int cndClave { get; set; }
        public int IdCondo { get; set; }
        public int IdIncidencia { get; set; }
        public int IdCont { get; set; }
        public int IdIncidenciaIdCont { get; set; }
        public int IdTipo { get; set; }
        public string Descrip_Tipo { get; set; }
        public int IdSubTipo { get; set; }
        public string Descrip_SubTipo { get; set; }
        public string Titulo { get; set; }
        public string Fecha { get; set; }
        public string Imagen1 { get; set; }
        public int Estado { get; set; }
        public string FechaFin { get; set; }
        public byte[] ImageFile { get; set; }
        public byte[] Imagen2 { get; set; }
        public byte[] Imagen3 { get; set; }
        public byte[] Imagen4 { get; set; }
        public byte[] Imagen5 { get; set; }
        public byte[] Imagen6 { get; set; }
        /// <summary>
        /// As in the HD row, only Token and Publico start empty, while the other strings and all
        /// byte arrays start null.
        /// </summary>
        public string Token { get; set; } = "";
        public string Publico { get; set; } = "";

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

        public string area1 { get; set; }
        public string area2 { get; set; }
        public string area3 { get; set; }

        public int tipoperso { get; set; }
    }
}
