/*
 * Shape for JSON records handled with Newtonsoft.Json. Each JsonProperty attribute repeats its own
 * property name, so the JSON names equal the C# names. crr_pensumactual has no attribute but still
 * maps by its own name under the default contract. Strings missing from the JSON stay null, and
 * missing integers stay zero.
 */
using Newtonsoft.Json;
using SQLite;

namespace VelbeDex
{
    public class tbl_Carreras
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

        [JsonProperty("semestres")]
        public int semestres { get; set; }
        [JsonProperty("cant_materias")]
        public int cant_materias { get; set; }
        [JsonProperty("pns_codigo")]
        public string pns_codigo { get; set; }
        [JsonProperty("pns_nivel")]
        public int pns_nivel { get; set; }

        public int crr_pensumactual { get; set; }
    }
}
