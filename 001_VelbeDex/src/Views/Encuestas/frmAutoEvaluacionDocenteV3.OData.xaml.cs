/*
 * Gives Newtonsoft.Json a shape for an OData reply: its metadata string and a "value" array read
 * into vtPreguntas rows.
 */
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;
using Newtonsoft.Json;
using System.Collections.Generic;
using VelbeDex.Config;
using VelbeDex.Datos.Tablas;
using Microsoft.Maui.Controls;

namespace VelbeDex.Views.Encuestas
{
    public partial class frmAutoEvaluacionDocenteV3 : ContentPage
    {
        public class ODataPreguntaEncuestas
        {
            /// <summary>
            /// The key holds a dot, which no C# name can, so this attribute binds it.
            /// </summary>
            [JsonProperty("odata.metadata")]
            public string Metadata { get; set; }
            public List<vtPreguntas> value { get; set; }
        }
    }
}
