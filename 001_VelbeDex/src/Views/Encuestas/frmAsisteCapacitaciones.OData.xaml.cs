/*
 * Page that only loads its XAML components, plus a nested type for deserializing an OData JSON
 * response of question rows.
 */
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Maui.Controls;
using Newtonsoft.Json;

namespace VelbeDex.Views.Encuestas;

public partial class frmAsisteCapacitaciones : ContentPage
{
	public frmAsisteCapacitaciones()
	{
		InitializeComponent();
	}

	#region metodos
	

    #endregion
    #region clases
    public class ODataPreguntaEncuestas
    {
        /// <summary>
        /// The attribute maps the dotted JSON key, which cannot be a C# property name.
        /// </summary>
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }

        /// <summary>
        /// Receives the OData "value" array of rows.
        /// </summary>
        public List<Datos.Tablas.vtPreguntas> value { get; set; }

    }
    #endregion
}
