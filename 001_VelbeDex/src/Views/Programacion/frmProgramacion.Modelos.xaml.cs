/*
 * Nested data classes that Newtonsoft.Json fills from JSON replies for the programming page, plus
 * one empty grid style. Each OData wrapper maps the "odata.metadata" key to Metadata and the
 * "value" array to a typed list. Callers deserialize a reply into a wrapper and read its value
 * list. The row classes only hold data and run no logic. Property names must match the JSON keys,
 * but Newtonsoft falls back to a case-insensitive match when no exact one exists.
 */
using System;
using VelbeDex.Datos.Tablas;
using Microsoft.Maui.Controls;
using VelbeDex.Interfaces;
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syncfusion.Maui.DataGrid;
using Microsoft.Maui.ApplicationModel;
namespace VelbeDex.Views.Programacion;

public partial class frmProgramacion : ContentPage
{

    #region Clases JSON
    //Clases JSON
    public class fa_CarteleraBis
    {
        /// <summary>
        /// Row_ is nullable here, so a JSON null or a missing key gives null instead of a
        /// conversion error.
        /// </summary>
        public long? Row_ { get; set; }
        public string mdu_codigo { get; set; }
        public string mat_codigo { get; set; }
        public string columna1 { get; set; }
        public string tur_descripcion { get; set; }
        public string grp_grupo { get; set; }
        public int grp_topeinscritos { get; set; }
        public int grp_nroinscritos { get; set; }
        public string estado { get; set; }
        public string mat_equivalente { get; set; }
        public string matdes_condicional { get; set; }
        public string cod_equivalente { get; set; }
        public string tipo { get; set; }
        public string alm_registro { get; set; }
        public string nombres { get; set; }
        public string turno_alumno { get; set; }
        public string crr_descripcion { get; set; }
        public string mdl_codigo { get; set; }
        public string tur_horario { get; set; }
        public string pns_codigo { get; set; }
        public string crr_codigo { get; set; }

        public string mat_anclada { get; set; }
        public string mat_condicional { get; set; }
        public string aul_codigo { get; set; }
        /// <summary>
        /// Both dates stay as raw strings in this variant, so whatever text the reply holds is kept
        /// without parsing or culture-dependent conversion.
        /// </summary>
        public string mdu_fchInicio { get; set; }
        public string mdu_fchFinal { get; set; }
        public string Bimodular { get; set; }
        public string caracteristica { get; set; }
        public string sem_codigo { get; set; }
    }

    public class fa_alumnosCartelera
    {
        /// <summary>
        /// Row_ is a non-nullable long here, unlike in the other two row classes. A JSON null for
        /// it makes Newtonsoft throw a JsonSerializationException instead of storing a default
        /// value.
        /// </summary>
        public long Row_ { get; set; }
        public string mdu_codigo { get; set; }
        public string mat_codigo { get; set; }
        public string columna1 { get; set; }
        public string tur_descripcion { get; set; }
        public string grp_grupo { get; set; }
        public int grp_topeinscritos { get; set; }
        public int grp_nroinscritos { get; set; }
        public string mat_requisito { get; set; }
        public string estado { get; set; }
        public string mat_descripcion_condicional { get; set; }
        public string cod_equivalente { get; set; }
        public string tipo { get; set; }
        public string alm_registro { get; set; }
        public string nombre { get; set; }
        public string crr_descripcion { get; set; }
        public string mdl_codigo { get; set; }
        public string tur_horario { get; set; }
        public string pns_codigo { get; set; }
        public string crr_codigo { get; set; }
        public string aul_codigo { get; set; }
        /// <summary>
        /// These dates are nullable DateTime values that Newtonsoft parses from the reply. A JSON
        /// null gives null, and an unparsable string makes deserialization fail.
        /// </summary>
        public DateTime? mdu_fchinicio { get; set; }
        public DateTime? mdu_fchfinal { get; set; }
        public string bimodular { get; set; }
        public string sem_codigo { get; set; }

        public int electiva { get; set; }
        public int cant_elec { get; set; }
        public int mat_ven { get; set; }
        public string deriva { get; set; }
        public string inscrito { get; set; }
        public string reingresante { get; set; }
        public int mat_pen { get; set; }
        public bool bloqueado { get; set; }
        /// <summary>
        /// deuda and mat_pen are non-nullable here but nullable in fa_Cartelera. A null in this
        /// reply would fail deserialization, while the same null in fa_Cartelera deserializes
        /// cleanly.
        /// </summary>
        public decimal deuda { get; set; }
        public string mat_descripcion { get; set; }
        public bool bloque { get; set; }
        public string mat_anclada { get; set; }
        public int programadoApp { get; set; }
        public string mat_equivalente { get; set; }
    }

    public class fa_Cartelera
    {
        public long? Row_ { get; set; }
        public string mdu_codigo { get; set; }
        public string mat_codigo { get; set; }
        public string columna1 { get; set; }
        public string tur_descripcion { get; set; }
        public string grp_grupo { get; set; }
        public int grp_topeinscritos { get; set; }
        public int grp_nroinscritos { get; set; }
        public string estado { get; set; }
        public string mat_equivalente { get; set; }
        public string matdes_condicional { get; set; }
        public string cod_equivalente { get; set; }
        public string tipo { get; set; }
        public string alm_registro { get; set; }
        public string nombres { get; set; }
        public string turno_alumno { get; set; }
        public string crr_descripcion { get; set; }
        public string mdl_codigo { get; set; }
        public string tur_horario { get; set; }
        public string pns_codigo { get; set; }
        public string crr_codigo { get; set; }

        public string mat_anclada { get; set; }
        public string mat_condicional { get; set; }
        public string aul_codigo { get; set; }
        /// <summary>
        /// These use the same keys as fa_CarteleraBis but are typed as DateTime?, so the same JSON
        /// yields parsed dates instead of strings.
        /// </summary>
        public DateTime? mdu_fchInicio { get; set; }
        public DateTime? mdu_fchFinal { get; set; }
        public string Bimodular { get; set; }
        public string caracteristica { get; set; }
        public string sem_codigo { get; set; }

        public int electiva { get; set; }
        public int cant_elec { get; set; }
        public string inscrito { get; set; }
        public string reingresante { get; set; }
        public int? mat_pen { get; set; }
        public bool bloqueado { get; set; }
        /// <summary>
        /// Nullable, so a missing or null debt comes through as null rather than 0. Code reading it
        /// must handle the no-value case.
        /// </summary>
        public decimal? deuda { get; set; }
        public string mat_descripcion { get; set; }
        public bool bloque { get; set; }
        public string mat_requisito { get; set; }
    }


    public class ODataCartelera
    {
        /// <summary>
        /// Maps the literal key "odata.metadata", whose dot cannot appear in a C# property name.
        /// </summary>
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        /// <summary>
        /// Stays null when the reply has no "value" array, so callers should check it before
        /// iterating.
        /// </summary>
        public List<fa_Cartelera> value { get; set; }

    }

    public class ODataAlumnosCartelera
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<fa_alumnosCartelera> value { get; set; }

    }
    /// <summary>
    /// Adds nothing to DataGridStyle, so a grid using it shows the base class's default look.
    /// </summary>
    public class CustomStyle : DataGridStyle
    {
        public CustomStyle()
        {

        }
    }
    #endregion

    #region Metodos y Funciones
    public class ODataAlumnos
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        /// <summary>
        /// Elements are declared nullable, so null entries in the JSON array are allowed and end up
        /// as null items in the list.
        /// </summary>
        public List<vt_alumnos?> value { get; set; }
    }


    public class ODataCuotas
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<vtplanes_Cuotas> value { get; set; }
    }
    #endregion

    /// <summary>
    /// Has no Metadata property. Newtonsoft ignores unmatched JSON keys by default, so an
    /// "odata.metadata" entry in the reply is silently dropped.
    /// </summary>
    public class ODataSemestre
    {
        public List<clsSemestre> value { get; set; }
    }
    public class clsSemestre
    {
        public int id { get; set; }
        public string semestre { get; set; }
        /// <summary>
        /// Typed int here but string in fa_alumnosCartelera. The JSON must hold a number, or a
        /// numeric string, for this class to deserialize.
        /// </summary>
        public int deriva { get; set; }
        public int materias { get; set; }
        public int inscrito { get; set; }
        public int reingresante { get; set; }
        public int programadoapp { get; set; }
        /// <summary>
        /// An int here while the row classes use decimal. A fractional JSON value would not convert
        /// to this property cleanly.
        /// </summary>
        public int deuda { get; set; }
        public string semestre_encuestas { get; set; }
        public int qr { get; set; }
        public string ipqr { get; set; }
        public string ipapp { get; set; }
        /// <summary>
        /// An int field, so the JSON must carry a number or a numeric string for it; text such as
        /// true or "yes" would fail to deserialize.
        /// </summary>
        public int habilitaBMSC { get; set; }
    }

}
