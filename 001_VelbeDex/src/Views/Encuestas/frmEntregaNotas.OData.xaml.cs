/*
 * Nested type that Newtonsoft.Json fills from an OData reply: its metadata string plus a list of
 * vtPreguntas rows.
 */
using VelbeDex.Datos.Tablas;
using DevExpress.Maui.Controls;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VelbeDex.Views.Encuestas;

public partial class frmEntregaNotas : ContentPage
{
	public class ODataPreguntaEncuestas
	{
		/// <summary>
		/// The attribute is needed because the dotted JSON key cannot be a C# property name.
		/// </summary>
		[JsonProperty("odata.metadata")]
		public string Metadata { get; set; }
		public List<vtPreguntas> value { get; set; }
	}
}
