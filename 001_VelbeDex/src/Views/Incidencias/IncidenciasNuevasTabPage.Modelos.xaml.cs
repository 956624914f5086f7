/*
 * Declares the nested data shapes and shared static values of a partial page class. The OData
 * wrappers take a JSON response and expose its rows through a `value` list, with the
 * `odata.metadata` key mapped onto `Metadata`. `Datum1` and `UpdDatum` carry one full record,
 * including image bytes and spare auxiliary fields. `Mensaje` and `Data` form a small nested
 * message object. `Model` is a bindable holder that announces changes to its single image.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Media;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;
using Path = System.IO.Path;

namespace VelbeDex.Views.Incidencias;

public partial class IncidenciasNuevasTabPage : ContentPage
{
    /// <summary>
    /// Static, so every instance of the page shares one value, and it stays null until something
    /// assigns it.
    /// </summary>
    public static IncidenciasNuevasTabPage.ODataHD sqlcnd_IncidenciasHD;

    /// <summary>
    /// Readonly static, so the value 4096 is fixed once the type initializes and can't be
    /// reassigned later.
    /// </summary>
    public static readonly int BufferSize = 4096;

    public static readonly string ImageToDownload = "http://eoimages.gsfc.nasa.gov/images/imagerecords/74000/74393/world.topo.200407.3x5400x2700.jpg";


    /// <summary>
    /// Each member is a distinct power of two, so flags combine without overlap; for example,
    /// Clicked | Dismissed gives 6, and testing that value for Timeout (1) yields false.
    /// </summary>
    [Flags]
    public enum NotificationAction
	{
		Timeout = 1,
		Clicked = 2,
		Dismissed = 4,
		ApplicationHidden = 8,
		Failed = 16
	}

    /// <summary>
    /// Same properties as Cnd_SubTipoIncidencias, but the two are separate types, so a value of one
    /// can't be assigned to the other without copying each field.
    /// </summary>
    public class Cnd_SubTipoIncidenciasCls
    {
        public int Clave { get; set; }

        public int idTipo { get; set; }

        public int idSubTipo { get; set; }

        public string Descrip_SubTipo { get; set; }

        public int idCondo { get; set; }
    }

    /// <summary>
    /// Pairs a string key with one subtype record; RootObject wraps a list of these pairs.
    /// </summary>
    public class CurrencyList
    {
        public string Key { get; set; }

        public IncidenciasNuevasTabPage.Cnd_SubTipoIncidencias Cnd_SubTipoIncidencias { get; set; }
    }

    public class RootObject
    {
        public List<IncidenciasNuevasTabPage.CurrencyList> CurrencyList { get; set; }
    }

    /// <summary>
    /// Fecha is a non-nullable DateTime, so a row whose JSON lacks it keeps DateTime.MinValue.
    /// </summary>
    public class IncidenciasHD
    {
        public int IdIncidencia { get; set; }

        public int IdCont { get; set; }

        public int IdTipo { get; set; }

        public string Descrip_Tipo { get; set; }

        public int IdSubTipo { get; set; }

        public string Descrip_SubTipo { get; set; }

        public string Titulo { get; set; }

        public DateTime Fecha { get; set; }

        public int IdCondo { get; set; }

        public int IdIncidenciaidCont { get; set; }
    }

    public class Cnd_SubTipoIncidencias
    {
        public int Clave { get; set; }

        public int idTipo { get; set; }

        public int idSubTipo { get; set; }

        public string Descrip_SubTipo { get; set; }

        public int idCondo { get; set; }
    }

    public class Cnd_TipoIncidenciasCls
    {
        public int idTipo { get; set; }

        public string Descrip_Tipo { get; set; }
    }

    /// <summary>
    /// Newtonsoft reads the dotted `odata.metadata` key through the JsonProperty attribute. The
    /// `value` property name matches the response key as written.
    /// </summary>
    public class ODataTipoIncidencias
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }

        public List<IncidenciasNuevasTabPage.Cnd_TipoIncidenciasCls> value { get; set; }
    }

    /// <summary>
    /// Same wrapper shape as ODataTipoIncidencias, with subtype rows in `value`.
    /// </summary>
    public class OData
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }

        public List<IncidenciasNuevasTabPage.Cnd_SubTipoIncidencias> value { get; set; }
    }

    /// <summary>
    /// Same wrapper shape again, with IncidenciasHD rows in `value`.
    /// </summary>
    public class OData1
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }

        public List<IncidenciasNuevasTabPage.IncidenciasHD> value { get; set; }
    }

    private class City
	{
		public string Name { get; set; }

		public string State { get; set; }
	}

	/// <summary>
	/// The DataMember names give lowercase wire names for each property. The int and DateTime
	/// fields can't be null, so absent values arrive as 0 or DateTime.MinValue.
	/// </summary>
	public class Datum1
	{
        [DataMember(Name = "idcondo")]
        public int IdCondo { get; set; }

        [DataMember(Name = "idincidencia")]
		public int IdIncidencia { get; set; }

        [DataMember(Name = "idcont")]
        public int IdCont { get; set; }

        [DataMember(Name = "idtipo")]
        public int IdTipo { get; set; }

        [DataMember(Name = "descrip_tipo")]
        public string Descrip_Tipo { get; set; }

        [DataMember(Name = "idsubtipo")]
        public int IdSubTipo { get; set; }

        [DataMember(Name = "descrip_subtipo")]
        public string Descrip_SubTipo { get; set; }

        [DataMember(Name = "titulo")]
        public string Titulo { get; set; }

        [DataMember(Name = "fecha")]
        public DateTime Fecha { get; set; }

        [DataMember(Name = "fechafin")]
        public DateTime FechaFin { get; set; }

        /// <summary>
        /// Imagen1 is a string, while the imagen through imagen6 fields below are byte arrays.
        /// </summary>
        [DataMember(Name = "imagen1")]
        public string Imagen1 { get; set; }

        [DataMember(Name = "estado")]
        public int Estado { get; set; }

        [DataMember(Name = "idincidenciaidcont")]
        public int IdIncidenciaidCont { get; set; }

        [DataMember(Name = "token")]
        public string Token { get; set; }

        [DataMember(Name = "publico")]
        public string Publico { get; set; }
		
		/// <summary>
		/// With Newtonsoft, a byte[] is written to JSON and read back as a base64 string.
		/// </summary>
		[DataMember(Name = "imagen")]
        public byte[] ImageFile { get; set; }

        [DataMember(Name = "imagen2")]
		public byte[] Imagen2 { get; set; }

        [DataMember(Name = "imagen3")]
		public byte[] Imagen3 { get; set; }

        [DataMember(Name = "imagen4")]
		public byte[] Imagen4 { get; set; }

		[DataMember(Name = "imagen5")]
		public byte[] Imagen5 { get; set; }

		[DataMember(Name = "imagen6")]
		public byte[] Imagen6 { get; set; }

		/// <summary>
		/// The five string and five int auxiliary slots are generic spares, and the code gives them
		/// no fixed meaning.
		/// </summary>
		[DataMember(Name = "str_aux1")]
		public string str_aux1 { get; set; }

		[DataMember(Name = "str_aux2")]
		public string str_aux2 { get; set; }

		[DataMember(Name = "str_aux3")]
		public string str_aux3 { get; set; }

		[DataMember(Name = "str_aux4")]
		public string str_aux4 { get; set; }

		[DataMember(Name = "str_aux5")]
		public string str_aux5 { get; set; }

		[DataMember(Name = "int_aux1")]
		public int int_aux1 { get; set; }

		[DataMember(Name = "int_aux2")]
		public int int_aux2 { get; set; }

		[DataMember(Name = "int_aux3")]
		public int int_aux3 { get; set; }

		[DataMember(Name = "int_aux4")]
		public int int_aux4 { get; set; }

		[DataMember(Name = "int_aux5")]
		public int int_aux5 { get; set; }

		[DataMember(Name = "area1")]
		public string area1 { get; set; }

		[DataMember(Name = "area2")]
		public string area2 { get; set; }

		[DataMember(Name = "area3")]
		public string area3 { get; set; }

		[DataMember(Name = "tipoperso")]
		public int tipoperso { get; set; }
	}

	/// <summary>
	/// Mirrors Datum1 and adds Cndclave. From str_aux1 onward the properties carry no DataMember
	/// attribute, so any serializer uses their property names unchanged.
	/// </summary>
	public class UpdDatum
	{
        [DataMember(Name = "idcondo")]
        public int IdCondo { get; set; }

        [DataMember(Name = "idincidencia")]
		public int IdIncidencia { get; set; }

        [DataMember(Name = "idcont")]
        public int IdCont { get; set; }

        [DataMember(Name = "cndclave")]
        public int Cndclave { get; set; }

        [DataMember(Name = "idtipo")]
        public int IdTipo { get; set; }

        [DataMember(Name = "descrip_tipo")]
        public string Descrip_Tipo { get; set; }

        [DataMember(Name = "idsubtipo")]
        public int IdSubTipo { get; set; }

        [DataMember(Name = "descrip_subtipo")]
        public string Descrip_SubTipo { get; set; }

        [DataMember(Name = "titulo")]
        public string Titulo { get; set; }

        [DataMember(Name = "fecha")]
        public DateTime Fecha { get; set; }

        [DataMember(Name = "fechafin")]
        public DateTime FechaFin { get; set; }

        [DataMember(Name = "imagen1")]
        public string Imagen1 { get; set; }

        [DataMember(Name = "estado")]
        public int Estado { get; set; }

        [DataMember(Name = "idincidenciaidcont")]
        public int IdIncidenciaidCont { get; set; }

        [DataMember(Name = "token")]
        public string Token { get; set; }

        [DataMember(Name = "publico")]
        public string Publico { get; set; }
		
		[DataMember(Name = "imagen")]
        public byte[] ImageFile { get; set; }

        [DataMember(Name = "imagen2")]
		public byte[] Imagen2 { get; set; }

        [DataMember(Name = "imagen3")]
		public byte[] Imagen3 { get; set; }

        [DataMember(Name = "imagen4")]
		public byte[] Imagen4 { get; set; }

		[DataMember(Name = "imagen5")]
		public byte[] Imagen5 { get; set; }

		[DataMember(Name = "imagen6")]
		public byte[] Imagen6 { get; set; }

		public string str_aux1 { get; set; }

		public string str_aux2 { get; set; }

		public string str_aux3 { get; set; }

		public string str_aux4 { get; set; }

		public string str_aux5 { get; set; }

		public int int_aux1 { get; set; }

		public int int_aux2 { get; set; }

		public int int_aux3 { get; set; }

		public int int_aux4 { get; set; }

		public int int_aux5 { get; set; }

		public string area1 { get; set; }

		public string area2 { get; set; }

		public string area3 { get; set; }

		public int tipoperso { get; set; }
	}

    /// <summary>
    /// The same OData wrapper shape, holding Cnd_IncidenciasHD rows. The static
    /// sqlcnd_IncidenciasHD field above is typed as this class.
    /// </summary>
    public class ODataHD
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }

        public List<Cnd_IncidenciasHD> value { get; set; }
    }

    /// <summary>
    /// Only Text and Complete carry DataMember names; Id does not.
    /// </summary>
    public class TodoItem2
    {
        public int Id { get; set; }

        [DataMember(Name = "text")]
        public string Text { get; set; }

        [DataMember(Name = "complete")]
        public bool Complete { get; set; }
    }


    /// <summary>
    /// The lowercase property names `to` and `data` serialize exactly as written, since no
    /// attributes rename them. The title, subtitle and message strings sit nested one level down in
    /// Data.
    /// </summary>
    public class Mensaje
    {
        public string to { get; set; }

        public IncidenciasNuevasTabPage.Data data { get; set; }

    }

    public class Data
    {
        public string title { get; set; }

        public string subtitle { get; set; }

        public string message { get; set; }


    }


    /// <summary>
    /// Implements INotifyPropertyChanged so a MAUI binding to Image refreshes whenever the property
    /// is assigned.
    /// </summary>
    private class Model : INotifyPropertyChanged
	{
		private ImageSource _image;

		public ImageSource Image
		{
			get
			{
				return this._image;
			}
			// The event fires on every assignment, even when the new value equals the old one, so
			// bound views redraw each time.
			set
			{
				this._image = value;
				this.OnPropertyRaised("Image");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Does nothing while no handler is subscribed. The propertyname passed in must match the
		/// property name exactly, so a binding can tell which property changed.
		/// </summary>
		private void OnPropertyRaised(string propertyname)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
			}
		}
	}
}
