/*
 * Holds one row of career, study-plan and subject data deserialized from JSON with Json.NET. Each
 * JsonProperty attribute names the JSON key for its property, with the key casing shown, such as
 * Nva_codigo and Sigla_requisito.
 */
using Newtonsoft.Json;



namespace VelbeDex
{
    public class tbl_Carreras_unico
    {
        [JsonProperty("crr_codigo")]
        public string crr_codigo { get; set; }

        [JsonProperty("crr_descripcion")]
        public string crr_descripcion { get; set; }

        [JsonProperty("Nva_descripcion")]
        public string Nva_descripcion { get; set; }

        [JsonProperty("Nva_codigo")]
        public string Nva_codigo { get; set; }

        [JsonProperty("mat_codigo")]
        public string mat_codigo { get; set; }

        [JsonProperty("mat_descripcion")]
        public string mat_descripcion { get; set; }

        [JsonProperty("mat_sigla")]
        public string mat_sigla { get; set; }

        [JsonProperty("prq_codigo")]
        public string prq_codigo { get; set; }

        [JsonProperty("Sigla_requisito")]
        public string Sigla_requisito { get; set; }

        [JsonProperty("mate_requisito")]
        public string mate_requisito { get; set; }

        /// <summary>
        /// semestres, cant_materias and pns_nivel are int, so a missing key leaves 0, and a null or
        /// non-numeric value makes deserialization throw.
        /// </summary>
        [JsonProperty("semestres")]
        public int semestres { get; set; }

        [JsonProperty("cant_materias")]
        public int cant_materias { get; set; }

        [JsonProperty("pns_codigo")]
        public string pns_codigo { get; set; }

        [JsonProperty("pns_nivel")]
        public int pns_nivel { get; set; }

        /// <summary>
        /// This property has no attribute, so Json.NET matches it by its own name, ignoring case,
        /// and leaves it 0 when the key is absent.
        /// </summary>
        public int crr_pensumactual { get; set; }


    }
}
