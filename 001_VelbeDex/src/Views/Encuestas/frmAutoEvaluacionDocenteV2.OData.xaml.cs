/*
 * Gives Newtonsoft.Json a shape for an OData reply: its metadata text and its vtPreguntas rows.
 */
using VelbeDex.Datos.Tablas;
using Newtonsoft.Json;
using System.Collections.Generic;
using Microsoft.Maui.Controls;

namespace VelbeDex.Views.Encuestas;

public partial class frmAutoEvaluacionDocenteV2 : ContentPage
{
    public class ODataPreguntaEncuestas
    {
        /// <summary>
        /// The JSON key contains a dot, so the attribute maps it.
        /// </summary>
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        /// <summary>
        /// Lowercase to match the reply's "value" key.
        /// </summary>
        public List<vtPreguntas> value { get; set; } //⭐ PROPIEDAD SERIALIZABLE
    }
}
