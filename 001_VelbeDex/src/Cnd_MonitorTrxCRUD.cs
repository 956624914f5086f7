/*
 * Reads and writes the document, folder-tree and notification tables of the database at
 * Variables.g_pathMaster through one connection opened in the constructor. Most queries append
 * Variables.g_condo to the SQL text at call time, so each call acts on whichever site is current
 * then, and changing g_condo between calls switches site without a new instance.
 * CrearTablaDocumentos creates Cnd_Documentos, Cnd_Directorios and Cnd_Notificaciones when absent,
 * so on a fresh database it has to run before the first insert or query on those tables.
 * Get_Notificaciones reads cnd_incidenciasHD, a table this class does not create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using VelbeDex.Datos.Tablas;

namespace VelbeDex
{
    public class Cnd_MonitorTrxCRUD
    {
        SQLiteConnection _sqlconnection;
        public Cnd_MonitorTrxCRUD()
        {
            // storeDateTimeAsTicks makes sqlite-net write DateTime properties as integer ticks
            // rather than text; every constructor in these classes passes the same setting.
            _sqlconnection = new SQLiteConnection(Variables.g_pathMaster, storeDateTimeAsTicks: true);
        }

         /// <summary>
         /// LISTADO DE CND_DOCUMENTOS
         /// </summary>
        public IEnumerable<Cnd_Documentos> Get_Todos()
        {
            // Newest publication first; fec_publicacion is declared as text, so this order is
            // chronological only while dates are stored year-first.
            return _sqlconnection.Query<Cnd_Documentos>("select * from cnd_documentos where idcondominio=" + Variables.g_condo.ToString() + " order by fec_publicacion desc");
        }
        /// <summary>
        /// ÚLTIMO CND_DOCUMENTOS REGISTRADO
        /// </summary>
        public IEnumerable<Cnd_Documentos> Get_UltimoDocumento()
        {
            // Only the row with the highest Clave of the current site; callers get an empty
            // sequence, not null, when the site has no documents.
            return _sqlconnection.Query<Cnd_Documentos>("select  *  from cnd_documentos where idcondominio=" + Variables.g_condo.ToString() + " order by clave desc limit 1");
        }
        /// <summary>
        /// ÚLTIMO CND_DIRECTORIOS REGISTRADO
        /// </summary>
        public IEnumerable<Cnd_Directorios> Get_UltimoDirectorio()
        {
            // Same zero-or-one-row rule, applied to Cnd_Directorios.
            return _sqlconnection.Query<Cnd_Directorios>("select  *  from cnd_directorios where idcondominio=" + Variables.g_condo.ToString() + " order by clave desc limit 1");
        }
        /// <summary>
        /// LISTADO DE CARPETAS GENERAL SIN REPETIR CARPETAS
        /// </summary>
        public IEnumerable<Cnd_Documentos> Get_Carpetas()
        {
            // Only Carpeta is selected, so each returned Cnd_Documentos has just Carpeta filled
            // and every other property at its default; DISTINCT yields one object per folder name.
            return _sqlconnection.Query<Cnd_Documentos>("select distinct Carpeta from cnd_documentos where idcondominio=" + Variables.g_condo.ToString() + " order by Carpeta asc");
        }

        /// <summary>
        /// LISTADO DE CND_DIRECTORIOS
        /// </summary>
        public IEnumerable<Cnd_Directorios> Get_Directorios()
        {
            // codigo is a text column, so codes sort as strings: for example '10' comes before
            // '9'.
            return _sqlconnection.Query<Cnd_Directorios>("select * from cnd_directorios where  idcondominio=" + Variables.g_condo.ToString() + " order by codigo, descripcion asc");
        }

        /// <summary>
        /// LISTADO DE DIRECTORIOS DE NIVEL 0
        /// </summary>
        public IEnumerable<Cnd_Directorios> Get_Directorio0()
        {
            // Nivel is compared with the string '0' because CrearTablaDocumentos declares nivel as
            // text.
            return _sqlconnection.Query<Cnd_Directorios>("select * from cnd_directorios where Nivel='0' and idcondominio=" + Variables.g_condo.ToString()+ " order by codigo, descripcion asc");
        }

        /// <summary>
        /// LISTADO DE DIRECTORIOS DE UN CÓDIGO PADRE
        /// </summary>
        public IEnumerable<Cnd_Directorios> Get_Directorio1(string codpadre)
        {
            // codpadre is bound to the ? marker while the site id is concatenated; the result is
            // the entries whose codPadre equals it.
            return _sqlconnection.Query<Cnd_Directorios>("select * from cnd_directorios where codPadre=? and  idcondominio=" + Variables.g_condo.ToString() + " order by codigo, descripcion asc", codpadre);
        }
        /// <summary>
        /// LISTADO DE DIRECTORIOS DE UN CÓDIGO PADRE
        /// </summary>
        public IEnumerable<Cnd_Directorios> Get_Directorio2(string codpadre)
        {
            // Runs the same query as Get_Directorio1, so both return the same rows for the same
            // codpadre.
            return _sqlconnection.Query<Cnd_Directorios>("select * from cnd_directorios where codPadre=? and  idcondominio=" + Variables.g_condo.ToString() + " order by codigo, descripcion asc", codpadre);
        }

        /// <summary>
        /// LISTADO DE CND_DOCUMENTOS
        /// </summary>
        public IEnumerable<Cnd_Documentos> Get_Documentos(string carpeta0,string carpeta1, string carpeta2, int nivel)
        {
            // nivel sets how many folder levels must match: at level 0 carpeta_1 and carpeta_2
            // must be empty, so a document in a subfolder is not listed under its top folder.
            // Deeper arguments are ignored at lower levels; for example nivel 1 with ('A','B','X')
            // binds only 'A' and 'B' and requires carpeta_2=''.
            string comando = "";
            object[] parametros = new object[0];
            switch (nivel)
            {
                case 0:
                    comando = "select * from cnd_documentos where carpeta=? and carpeta_1='' and carpeta_2='' and idcondominio=" + Variables.g_condo.ToString()+ " order by fec_publicacion asc";
                    parametros = new object[] { carpeta0 };
                    break;
                case 1:
                    comando = "select * from cnd_documentos where carpeta=? and carpeta_1=? and carpeta_2='' and idcondominio=" + Variables.g_condo.ToString() + " order by fec_publicacion asc";
                    parametros = new object[] { carpeta0, carpeta1 };
                    break;
                case 2:
                    comando = "select * from cnd_documentos where carpeta=? and carpeta_1=? and carpeta_2=? and idcondominio=" + Variables.g_condo.ToString() + " order by fec_publicacion asc";
                    parametros = new object[] { carpeta0, carpeta1, carpeta2 };
                    break;
            }

            // The array fills the ? markers in order, so its length must match the command chosen
            // by the switch.
            return _sqlconnection.Query<Cnd_Documentos>(comando, parametros);
        }

        public IEnumerable<Cnd_Documentos> Get_Nombre()
        {
            // Loads every Cnd_Documentos row of every site into a list, with no site filter.
            return _sqlconnection.Table<Cnd_Documentos>().Select(t => t).ToList();
        }

        public void CrearTablaDocumentos()
        {
            
            // IF NOT EXISTS leaves an existing table untouched, so a column added to this
            // statement would not reach a database that already has the table; none of the tables
            // declares a primary key.
            string sql = "CREATE TABLE IF NOT EXISTS Cnd_Documentos (Clave int, idcondominio int, fec_publicacion text, nombrearchivo text,  extension text, descripcion text, carpeta text,carpeta_1 text,carpeta_2 text, descargado int, size int, fec_caducidad text, item int, estado int )";
            _sqlconnection.Execute(sql);

            sql = "CREATE TABLE IF NOT EXISTS Cnd_Directorios (Clave int, idcondominio int, codigo text, descripcion text,  codpadre text, nivel text, codsub text, estado int )";
            _sqlconnection.Execute(sql);

            // cnd_incidenciasHD, read by Get_Notificaciones, is not created here.
            sql = "CREATE TABLE IF NOT EXISTS Cnd_Notificaciones (Clave int, idcondominio int, idcont int, idtipo int, idsubtipo int, descripcion text, fechaTrx text, fechaReg text,  imagen blob, titulo text, lugar text, idincidencia int ,origen text, materia text, siglamateria text, docente text, aula text, afecha text, horario text, objeto text, estado int )";
            _sqlconnection.Execute(sql);
        }



        public void Add_Documento(Cnd_Documentos docto)
        {
            // sqlite-net maps the object's properties to its table's columns; the table must
            // already exist, for example through CrearTablaDocumentos.
            _sqlconnection.Insert(docto);

        }

        public void Add_Directorio(Cnd_Directorios director)
        {
            _sqlconnection.Insert(director);
        }

        public void Borrar_Directorios()
        {
            // Removes only the current site's directories; rows of other sites stay.
            _sqlconnection.Execute("delete from cnd_directorios where idcondominio=" + Variables.g_condo.ToString() + "");
        }

        public void Add_Notificaciones(Cnd_Notificaciones notificaciones)
        {
            _sqlconnection.Insert(notificaciones);
        }

        public IEnumerable<Cnd_IncidenciasHD> Get_Notificaciones()
        {
            // The cutoff is the day three days before today, formatted yyyy-MM-dd and compared
            // with fecha as text. Only incidents of the current site after that day are listed,
            // newest first, so fecha has to be stored in the same year-first form for the
            // comparison to select by date.
            DateTime _fec= DateTime.Today;
            DateTime _fecha1y= _fec.AddDays(-3);
            string _cef= _fecha1y.ToString("yyyy-MM-dd");

            string consulta = "Select distinct * from cnd_incidenciasHD where idcondo=" + Variables.g_condo.ToString() + " and fecha > '"+ _cef + "' order by fecha DESC";
            return _sqlconnection.Query<Cnd_IncidenciasHD>(consulta);
        }

        public void EjecutarComando_Cnd_Documentos(string comando)
        {
            // Runs whatever SQL text it receives on this connection, with no bound parameters.
            _sqlconnection.Execute(comando);
        }
    }
}
