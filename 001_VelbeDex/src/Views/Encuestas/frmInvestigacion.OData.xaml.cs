/*
 * Describes an OData JSON response shape so Newtonsoft can deserialize its metadata and its list
 * of vtPreguntas.
 */
using VelbeDex.Datos.Tablas;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VelbeDex.Views.Encuestas;

public partial class frmInvestigacion : ContentPage
{
    public class ODataPreguntaEncuestas
    {
        /// <summary>
        /// The attribute maps the dotted "odata.metadata" key, which cannot be a C# property name.
        /// </summary>
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        /// <summary>
        /// Binds by name to the response's "value" array.
        /// </summary>
        public List<vtPreguntas> value { get; set; }
    }
}
