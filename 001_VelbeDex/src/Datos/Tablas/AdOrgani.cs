/*
 * Maps rows of the SQLite table adorgani to objects through sqlite-net, with one public property
 * per column, matched by property name. The class has no logic: queries fill it and inserts write
 * it back, so any rule on its values lives in the code that reads or writes it. Value-type columns
 * come in two kinds: plain int, which cannot hold null, and nullable int?, short?, byte? and
 * double?, which can.
 */
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    /// <summary>
    /// The Table attribute fixes the table name as adorgani instead of leaving sqlite-net to take
    /// it from the class name.
    /// </summary>
    [Table("adorgani")]
    public class AdOrgani
    {
        /// <summary>
        /// IDcont through idCondominio are plain int, so a new object carries 0 in each, and an
        /// insert writes 0 rather than NULL unless they are set.
        /// </summary>
        public int IDcont { get; set; }
        public string NOMBRE { get; set; }
        public int TPERSO { get; set; }
        public int clave { get; set; }
        public int Torre { get; set; }
        public int Piso { get; set; }
        public int Dpto { get; set; }
        public int idCondominio { get; set; }
        public string Email { get; set; }
        public string Activid1 { get; set; }
        public string Activid2 { get; set; }
        public string Tipo { get; set; }
        public int? TSEXO { get; set; }
        /// <summary>
        /// Date-like columns such as FECNAC, FECREG, FechaUltMod and claveFecha are strings.
        /// sqlite-net stores and returns that text unchanged, so any parsing, validation or
        /// ordering by date is left to the caller.
        /// </summary>
        public string FECNAC { get; set; }
        public string LUGNAC { get; set; }
        public int? ESTCIV { get; set; }
        public int? IDPROF { get; set; }
        public int? TIPDID { get; set; }
        public string NUMDID { get; set; }
        public string CODORG { get; set; }
        public string NUMRUC { get; set; }
        public int? IDPAIS { get; set; }
        public int? IDDPTO { get; set; }
        public int? IDCIUD { get; set; }
        public string DIREC1 { get; set; }
        public string DIREC2 { get; set; }
        public string TELFDO { get; set; }
        public string TELFOF { get; set; }
        public string INTERNO { get; set; }
        public string CELULAR { get; set; }
        public string NUMFAX { get; set; }
        public string NUMCAS { get; set; }
        public int? RUBRO { get; set; }
        public string RLEGAL { get; set; }
        public string OBSERV { get; set; }
        public string FECREG { get; set; }
        public string USR { get; set; }
        public string FechaUltMod { get; set; }
        public string BEEPER { get; set; }
        public string claveFecha { get; set; }
        public string ApellidoP { get; set; }
        public string ApellidoM { get; set; }
        public string Nombres { get; set; }
        public string Familiar { get; set; }
        public string Ocupacion { get; set; }
        public int? Especialidad { get; set; }
        public string Matricula { get; set; }
        public string Origen { get; set; }
        public string Cargo { get; set; }
        public short? Estado { get; set; }
        public string calle { get; set; }
        public string nro { get; set; }
        /// <summary>
        /// double? maps to a REAL column and can be NULL.
        /// </summary>
        public double? mts2 { get; set; }
        public string ApellidoC { get; set; }
        public string Categoria { get; set; }
        public string Antiguedad { get; set; }
        public string Area { get; set; }
        public string Ingresos { get; set; }
        /// <summary>
        /// byte? holds only 0 through 255 on the C# side.
        /// </summary>
        public byte? MonedaIng { get; set; }
        public int? CodCategoria { get; set; }
        public string ExpEn { get; set; }
        public string razonsocial { get; set; }
        public string sistema { get; set; }
        public string notas { get; set; }
        public string idregistro { get; set; }
        public string agd_codigo { get; set; }
        public string alm_registro { get; set; }
        public string crr_codigo { get; set; }
        public string crr_descripcion { get; set; }
        public string sem_primera_materia { get; set; }
        public string agd_telf1 { get; set; }
        public string agd_telf2 { get; set; }
        public string agd_email { get; set; }
        public string tstd_descripcion { get; set; }
        public string agd_docnro { get; set; }
        public string pns_codigo { get; set; }
        public string mdl_codigo { get; set; }
        public string mdl_descripcion { get; set; }
    }
}
