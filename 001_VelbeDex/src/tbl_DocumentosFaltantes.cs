/*
 * Carries one entry of a missing-documents list deserialized from JSON with Json.NET. Every
 * property is a string mapped to the key its JsonProperty names.
 */
using Newtonsoft.Json;



namespace VelbeDex
{
    public class tbl_DocumentosFaltantes
    {
        [JsonProperty("agd_codigo")]
        public string agd_codigo { get; set; }

        [JsonProperty("alm_registro")]
        public string alm_registro { get; set; }

        [JsonProperty("nombre")]
        public string nombre { get; set; }

        [JsonProperty("doc_descripcion")]
        public string doc_descripcion { get; set; }

        [JsonProperty("agd_docnro")]
        public string agd_docnro { get; set; }


    }
}
