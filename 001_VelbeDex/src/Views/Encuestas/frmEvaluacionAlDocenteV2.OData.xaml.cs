/*
 * Gives Newtonsoft.Json a shape for an OData JSON response: a metadata string plus a list of
 * vtPreguntas rows.
 */
using VelbeDex.Datos;
using VelbeDex.Datos.Tablas;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;


namespace VelbeDex.Views.Encuestas
{
    public partial class frmEvaluacionAlDocenteV2 : ContentPage
    {
        public class ODataPreguntaEncuestas
        {
            /// <summary>
            /// The attribute maps the JSON key "odata.metadata", which contains a dot and so cannot
            /// be a C# property name.
            /// </summary>
            [JsonProperty("odata.metadata")]
            public String Metadata { get; set; }

            /// <summary>
            /// There is no attribute here, so this binds to the response's "value" array by its
            /// property name.
            /// </summary>
            public List<vtPreguntas> value { get; set; }
        }
    }
}
