/*
 * OData reply shape for survey questions: the metadata string under the dotted key, the
 * vtPreguntas rows under value.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using VelbeDex.Datos.Tablas;

namespace VelbeDex.Views.Encuestas;

public partial class frmUsoPlataforma : ContentPage
{
    public class ODataPreguntaEncuestas
    {
        [JsonProperty(PropertyName = "odata.metadata")]
        public string Metadata
        {
            get; set;
        }
        public List<vtPreguntas> value
        {
            get; set;
        }
    }
}
