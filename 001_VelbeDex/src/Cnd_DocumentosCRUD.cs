/*
 * Reads and writes a local SQLite database of documents, folder directories, notifications and
 * schedule rows through the sqlite-net library. One connection, opened in the constructor, is
 * shared by every method of an instance. Most queries filter by the condominium id held in
 * Variables.g_condo, so it must be set before they run. Get_Notificaciones also reads date and
 * subtype filters from Variables and resets them once its query is built, so each filter set there
 * applies to one call only. CrearTablaDocumentos creates the document, directory and notification
 * tables, so it must run before inserts or reads on a new database.
 */
using VelbeDex.Datos.Tablas;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelbeDex
{
    public class Cnd_DocumentosCRUD
    {
        /// <summary>
        /// Opened once per instance on the path in Variables.g_pathMaster and kept for the life of
        /// the instance.
        /// </summary>
        private readonly SQLiteConnection _sqlconnection;

        public Cnd_DocumentosCRUD()
        {
            // The second argument is sqlite-net's storeDateTimeAsTicks flag, so DateTime
            // properties are stored as tick counts.
            _sqlconnection = new SQLiteConnection(Variables.g_pathMaster, true);
        }

        /// <summary>
        /// Returns every document of the current condominium with the newest first. fec_publicacion
        /// is text, so rows sort by string comparison, which matches date order only for a sortable
        /// format such as yyyy-MM-dd.
        /// </summary>
        public IEnumerable<Cnd_Documentos> Get_Todos()
        {
            var p = _sqlconnection.Query<Cnd_Documentos>("select * from cnd_documentos where idcondominio=" +Variables.g_condo.ToString() + " order by fec_publicacion desc");
           
            return p;
        }

        /// <summary>
        /// The result holds at most one row, the document with the highest clave. It is empty when
        /// the condominium has no documents.
        /// </summary>
        public IEnumerable<Cnd_Documentos> Get_UltimoDocumento()
        {
            var p = _sqlconnection.Query<Cnd_Documentos>("select  *  from cnd_documentos where idcondominio=" + Variables.g_condo.ToString() + " order by clave desc limit 1");
            return p;
        }

        /// <summary>
        /// Works like Get_UltimoDocumento, but for directories: at most one row, the one with the
        /// highest clave.
        /// </summary>
        public IEnumerable<Cnd_Directorios> Get_UltimoDirectorio()
        {
            var p = _sqlconnection.Query<Cnd_Directorios>("select  *  from cnd_directorios where idcondominio=" + Variables.g_condo.ToString() + " order by clave desc limit 1");
            return p;
        }

        /// <summary>
        /// The query selects only the Carpeta column, so each returned Cnd_Documentos has just its
        /// folder name filled and its other properties left at their defaults. distinct gives one
        /// entry per top-level folder name, in A to Z order.
        /// </summary>
        public IEnumerable<Cnd_Documentos> Get_Carpetas()
        { 
            var p = _sqlconnection.Query<Cnd_Documentos>("select distinct Carpeta from cnd_documentos where idcondominio=" + Variables.g_condo.ToString() + " order by Carpeta asc");
            return p;
        }
        public IEnumerable<Cnd_Directorios> Get_Directorios()
        {
            // Returns every directory row of the condominium at every level, sorted by codigo and
            // then by descripcion.
            var p = _sqlconnection.Query<Cnd_Directorios>("select * from cnd_directorios where  idcondominio=" + Variables.g_condo.ToString() + " order by codigo, descripcion asc");
            return p;
        }

        public IEnumerable<Cnd_Directorios> Get_Directorio0()
        {
            // Returns only top-level directories. nivel is a text column, so it is compared with
            // the string '0'.
            var p = _sqlconnection.Query<Cnd_Directorios>("select * from cnd_directorios where Nivel='0' and idcondominio=" + Variables.g_condo.ToString() + " order by codigo, descripcion asc");
            return p;
        }

        /// <summary>
        /// Returns the children of one directory, meaning the rows whose codPadre equals the given
        /// code, which is passed as a bound parameter.
        /// </summary>
        public IEnumerable<Cnd_Directorios> Get_Directorio1(String codpadre)
        {
            var p = _sqlconnection.Query<Cnd_Directorios>("select * from cnd_directorios where codPadre=? and  idcondominio=" + Variables.g_condo.ToString() + " order by codigo, descripcion asc", codpadre);
            return p;
        }

        /// <summary>
        /// Runs the same query as Get_Directorio1 and returns the children of the given parent
        /// code.
        /// </summary>
        public IEnumerable<Cnd_Directorios> Get_Directorio2(String codpadre)
        {
            var p = _sqlconnection.Query<Cnd_Directorios>("select * from cnd_directorios where codPadre=? and  idcondominio=" + Variables.g_condo.ToString() + " order by codigo, descripcion asc", codpadre);
            return p;
        }

        /// <summary>
        /// Lists the documents placed exactly at one folder depth, oldest publication first. nivel
        /// sets how many of the three folder arguments must match, and each deeper folder column
        /// must be '' or '0'. Example: nivel 1 with ("Actas", "Reglas", x) returns documents with
        /// carpeta Actas, carpeta_1 Reglas and carpeta_2 '' or '0'; x is ignored.
        /// </summary>
        public IEnumerable<Cnd_Documentos> Get_Documentos(String carpeta0, String carpeta1, String carpeta2, int nivel)
        {
            String donde = "";
            // The bound values follow the same order as the ? marks in the chosen query.
            object[] valores = Array.Empty<object>();
            switch (nivel)
            {
                case 0:
                    donde = "select * from cnd_documentos where carpeta=? and (carpeta_1='' or carpeta_1='0') and (carpeta_2='' or carpeta_2='0') and idcondominio=" + Variables.g_condo.ToString() + " order by fec_publicacion asc";
                    valores = new object[] { carpeta0 };
                    break;
                case 1:
                    donde = "select * from cnd_documentos where carpeta=? and carpeta_1=? and (carpeta_2='' or carpeta_2='0') and idcondominio=" + Variables.g_condo.ToString() + " order by fec_publicacion asc";
                    valores = new object[] { carpeta0, carpeta1 };
                    break;
                case 2:
                    donde = "select * from cnd_documentos where carpeta=? and carpeta_1=? and carpeta_2=? and idcondominio=" + Variables.g_condo.ToString() + " order by fec_publicacion asc";
                    valores = new object[] { carpeta0, carpeta1, carpeta2 };
                    break;
            }
            var p = _sqlconnection.Query<Cnd_Documentos>(donde, valores);
      
            return p;
        }
        /// <summary>
        /// Finds documents whose folder name at a single level equals carpeta, whatever the other
        /// levels hold. nivel 0 checks carpeta, nivel 1 checks carpeta_1 and nivel 2 checks
        /// carpeta_2.
        /// </summary>
        public IEnumerable<Cnd_Documentos> Get_DocumentosComparar(String carpeta, int nivel)
        {
            String donde = "";
            switch (nivel)
            {
                case 0:
                    donde = "select * from cnd_documentos where carpeta=? and idcondominio=" + Variables.g_condo.ToString() + " order by fec_publicacion asc";
                    break;
                case 1:
                    donde = "select * from cnd_documentos where carpeta_1=? and idcondominio=" + Variables.g_condo.ToString() + " order by fec_publicacion asc";
                    break;
                case 2:
                    donde = "select * from cnd_documentos where carpeta_2=? and idcondominio=" + Variables.g_condo.ToString() + " order by fec_publicacion asc";
                    break;
            }
            // carpeta is bound only when a query was chosen, because only those queries contain a
            // ? mark.
            var p = donde == ""
                ? _sqlconnection.Query<Cnd_Documentos>(donde)
                : _sqlconnection.Query<Cnd_Documentos>(donde, carpeta);
          
            return p;
        }
        public IEnumerable<Cnd_Documentos> Get_Nombre()
        {
            // Loads the whole Cnd_Documentos table for every condominium into a list, with no
            // filter and no ordering.
            return _sqlconnection.Table<Cnd_Documentos>().Select(t => t).ToList();
        }


        public void CrearTablaDocumentos()
        {
            // Each statement uses IF NOT EXISTS, so running this again on an existing database
            // changes nothing. It also adds no columns to tables that already exist.
            string sqlstring = "CREATE TABLE IF NOT EXISTS Cnd_Documentos (Clave int, idcondominio int, fec_publicacion text, nombrearchivo text,  extension text, descripcion text, carpeta text,carpeta_1 text,carpeta_2 text, descargado int, size int, fec_caducidad text, item int, estado int )"; 
            _sqlconnection.Execute(sqlstring);
            sqlstring = "CREATE TABLE IF NOT EXISTS Cnd_Directorios (Clave int, idcondominio int, codigo text, descripcion text,  codpadre text, nivel text, codsub text, estado int )";
            _sqlconnection.Execute(sqlstring);
            sqlstring = "CREATE TABLE IF NOT EXISTS Cnd_Notificaciones (Clave int, idcondominio int, idcont int, idtipo int, idsubtipo int, descripcion text, fechaTrx text, fechaReg text,  imagen blob, titulo text, lugar text, idincidencia int ,origen text, materia text, siglamateria text, docente text, aula text, afecha text, horario text, objeto text, estado int )";
            _sqlconnection.Execute(sqlstring);

        }

        public void Add_Documento(Cnd_Documentos docto)
        {
            _sqlconnection.GetTableInfo("Cnd_Documentos");
            _sqlconnection.Insert(docto);
        }

        public void Add_Directorio(Cnd_Directorios director)
        {
            _sqlconnection.Insert(director);
        }

        public void Add_Notificaciones(Cnd_Notificaciones notificaciones)
        {
            _sqlconnection.Insert(notificaciones);
        }
        public void Add_ProgramacionTmp(ProgramacionTmp materias)
        {
            _sqlconnection.Insert(materias);
        }
        public IEnumerable<ProgramacionTmp> Get_Materias()
        {
            string Cadena;
            // Reads schedule rows for all condominiums. distinct drops rows that repeat every
            // listed column, and any column not listed stays at its default in each
            // ProgramacionTmp.
            Cadena = "Select distinct row_ , mdu_codigo , mat_codigo , columna1, tur_descripcion , grp_grupo ,grp_topeinscritos , grp_nroinscritos , estado ,mat_equivalente , matdes_condicional , cod_equivalente ,tipo , alm_registro , nombres ,turno_alumno , crr_descripcion , mdl_codigo ,tur_horario , pns_codigo , crr_codigo ,mat_anclada , mat_condicional , aul_codigo ,mdu_fchInicio , mdu_fchFinal , bimodular ,caracteristica , electiva ,cant_elec , sem_codigo , inscrito ,reingresante , mat_pen , bloqueado ,deuda , mat_descripcion , bloque , mat_requisito from ProgramacionTmp";
            var q = _sqlconnection.Query<ProgramacionTmp>(Cadena);
            return q;
        }

        /// <summary>
        /// Lists incidents of the current condominium, newest first. With no start date in
        /// Variables, it keeps rows with estado below 4 dated strictly after today minus
        /// g_Dias_Avisos days. With a start date, it keeps rows with estado below 3 between the
        /// start and end dates inclusive, and limits them to g_idsubtipo when that is not 0.
        /// Example: g_Dias_Avisos 7 keeps rows dated after the day one week before today.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasHD> Get_Notificaciones()
        {
            string Cadena;
            string fdesde = "";
            string fhasta = "";
            if (Variables.g_fechaVisitaDesde == DateTime.MinValue)
            {
                var ddate = new DateTime();
                ddate = DateTime.Today;
                // Dates are written as yyyy-MM-dd, so the text comparison with fecha follows
                // calendar order.
                fdesde = ddate.AddDays(-Variables.g_Dias_Avisos).ToString("yyyy-MM-dd");
                Cadena = "Select distinct * from cnd_incidenciasHD where estado < 4 and idcondo=" + Variables.g_condo.ToString() + " and fecha > '" + fdesde + "' order by fecha desc";
            }
            else
            {
                fdesde = Variables.g_fechaVisitaDesde.ToString("yyyy-MM-dd");
                fhasta = Variables.g_fechaVisitaHasta.ToString("yyyy-MM-dd");
                if (Variables.g_idsubtipo == 0)
                {

                    Cadena = "Select distinct * from cnd_incidenciasHD where  estado < 3 and idcondo=" + Variables.g_condo.ToString() + " and fecha >= '" + fdesde + "' and fecha <= '" + fhasta + "' order by fecha desc";
                }
                else

                {
                    Cadena = "Select distinct * from cnd_incidenciasHD where  estado < 3 and idcondo=" + Variables.g_condo.ToString() + " and fecha >= '" + fdesde + "' and fecha <= '" + fhasta + "' and idsubtipo =" + Variables.g_idsubtipo.ToString() + " order by fecha desc";
                }

            }
            // The filter values are already in Cadena, so they are cleared here. The next call
            // uses the default window unless a caller sets them again.
            Variables.g_idsubtipo = 0;
            Variables.g_fechaVisitaDesde = DateTime.MinValue;
            Variables.g_fechaVisitaHasta = DateTime.MinValue;
            var q = _sqlconnection.Query<Cnd_IncidenciasHD>(Cadena);
            return q;
        }
        public void EjecutarComando_Cnd_Documentos(string comando)
        {
       

            // Runs the caller's SQL statement as written on this connection and discards the
            // affected-row count that Execute returns.
            _sqlconnection.Execute(comando);

        }

    }

}
