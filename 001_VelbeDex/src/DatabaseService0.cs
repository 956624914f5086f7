/*
 * Another way to prepare the local Master.db3. InitializeDatabaseAsync copies the packaged file
 * into the app's local data folder when no copy exists, reading it fully into memory and writing
 * it in one call, and publishes the path in Variables.g_pathMaster in both branches.
 * CreateTablesAsync runs an embedded SQL script against a connection the caller supplies. Every
 * statement uses IF NOT EXISTS, so a database that already has these tables keeps them, columns
 * included, unchanged.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Storage;
using System.IO;
using SQLite;

namespace VelbeDex
{
    public class DatabaseService0
    {
        /// <summary>
        /// Serves both as the packaged asset name and as the local file name, the same name
        /// DatabaseService uses.
        /// </summary>
        private const string DatabaseName = "Master.db3";

        /// <summary>
        /// Recomputed on each access from the local application data folder, the same location
        /// DatabaseService uses.
        /// </summary>
        private string DatabasePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DatabaseName);
            }
        }

        public async Task InitializeDatabaseAsync()
        {
            // Si ya existe en el almacenamiento de la app, no hacer nada
            if (File.Exists(DatabasePath))
            {
                // The path is published here when the file already exists. The copy branch below
                // sets it after writing the file.
                Variables.g_pathMaster = DatabasePath;
                Console.WriteLine("Database already exists.");
                return;
            }
          
            // Errors from opening the packaged file or writing the copy are not caught here. They
            // reach the caller, and g_pathMaster keeps whatever value it had.
            using (var stream = await FileSystem.Current.OpenAppPackageFileAsync(DatabaseName))
            using (var memoryStream = new MemoryStream())
            {
                // Reads the whole database into memory, so peak memory grows with the file size,
                // and the copy runs synchronously on the calling thread.
                stream.CopyTo(memoryStream); // Copia el contenido de la base de datos al MemoryStream
                // WriteAllBytes creates the file, or overwrites one at that path, in one call.
                File.WriteAllBytes(DatabasePath, memoryStream.ToArray()); // Guarda el contenido en el almacenamiento interno
                Variables.g_pathMaster = DatabasePath;
            }
        }

        /// <summary>
        /// Runs each CREATE TABLE statement through its own ExecuteAsync call. Column names
        /// must match the property names of the models below for SQLite-net mapping.
        /// </summary>
        private async Task CreateTablesAsync(SQLiteAsyncConnection connection)
        {
            // Seven CREATE TABLE statements, for Cnd_Condominios, Temporal, adorgani,
            // Cnd_Directorios, Cnd_Documentos, Cnd_IncidenciasDT and Cnd_IncidenciasHD. The loop
            // below splits on every semicolon, so no statement may contain one, not even inside a
            // DEFAULT string. SQLite accepts the single-quoted names here as identifiers and
            // resolves column names without regard to case, so a statement naming IdCondominio
            // reaches the 'idcondominio' column. In Cnd_IncidenciasDT, 'Clave' INTEGER PRIMARY KEY
            // AUTOINCREMENT matches the attributes on that class's Clave property.
            var script = @"
                CREATE TABLE IF NOT EXISTS 'Cnd_Condominios' (
                    'Clave' INTEGER,'idCondominio' INTEGER,
                    'NombreCondominio' TEXT,'idTorre' INTEGER,
                    'NombreTorre' TEXT,'Estado' INTEGER
                );
                CREATE TABLE IF NOT EXISTS 'Temporal' (
	'idCont' INTEGER,'Email' TEXT,'Nombre' TEXT,'Ingreso' INTEGER,'idCondominio' INTEGER,
	'Tipo' INTEGER,'TPerso' INTEGER,'idTorre' INTEGER,'Piso' INTEGER,'Depto' INTEGER,
	'NombreCondominio' TEXT,'NombreTorre' TEXT,'idRegistro' TEXT,'Password' TEXT,
	'PasswordAnt' TEXT,'RecordarPass' TEXT,'PicProfile' BLOB,'Almacenamiento' INTEGER,
	'Camara' INTEGER,'Contactos' INTEGER,'Ubicacion' INTEGER,'Telefono' INTEGER,
	'MisReservas' INT DEFAULT 0,'token' text DEFAULT '','agd_codigo' TEXT,
	'alm_registro' TEXT,'crr_codigo' TEXT,'crr_descripcion' TEXT,
	'sem_primera_materia' TEXT,'agd_telf1' TEXT,'agd_telf2' TEXT,
	'tstd_descripcion' TEXT,'agd_docnro' TEXT,'pns_codigo' TEXT,
	'mdl_codigo' TEXT,'mdl_descripcion' TEXT,'AutoMarca1' TEXT,
	'AutoModelo1' TEXT,'AutoPlaca1' TEXT,'AutoMarca2' TEXT,'AutoModelo2' TEXT,
	'AutoPlaca2' TEXT,'DuracionCita' INTEGER,'CantidadDiasNotificaciones' INTEGER,'CantidadConsultas' INTEGER);
CREATE TABLE IF NOT EXISTS 'adorgani' (
	'IDcont' TEXT,'NOMBRE' TEXT,'TPERSO' TEXT,'TSEXO' TEXT,'FECNAC' TEXT,'LUGNAC' TEXT,'ESTCIV' TEXT,'IDPROF' TEXT,
	'TIPDID' TEXT,'NUMDID' TEXT,'CODORG' TEXT,'NUMRUC' TEXT,'IDPAIS' TEXT,'IDDPTO' TEXT,'IDCIUD' TEXT,'DIREC1' TEXT,
	'DIREC2' TEXT,'TELFDO' TEXT,'TELFOF' TEXT,'INTERNO' TEXT,'CELULAR' TEXT,'NUMFAX' TEXT,'NUMCAS' TEXT,'RUBRO' TEXT,
	'ACTIVID1' TEXT,'ACTIVID2' TEXT,'RLEGAL' TEXT,'OBSERV' TEXT,'EMAIL' TEXT,'FECREG' TEXT,'TIPO' TEXT,'USR' TEXT,
	'FechaUltMod' TEXT,'BEEPER' TEXT,'claveFecha' TEXT,'ApellidoP' TEXT,'ApellidoM'	TEXT,'Nombres' TEXT,'Familiar' TEXT,'Ocupacion' TEXT,
	'Especialidad' TEXT,'Matricula' TEXT,'Origen' TEXT,'Cargo' TEXT,'Estado' TEXT,'IdCondominio' TEXT,'Torre' TEXT,
	'Piso' TEXT,'Dpto' TEXT,'calle' TEXT,'nro' TEXT,'mts2' TEXT,'ApellidoC' TEXT,'Categoria' TEXT,'Antiguedad' TEXT,'Area' TEXT,
	'Ingresos' TEXT,'MonedaIng' TEXT,'CodCategoria' TEXT,'ExpEn' TEXT,'razonsocial' TEXT,'sistema' TEXT,'notas' TEXT,'clave' TEXT,
	'idregistro' TEXT,'alm_registro' TEXT,'crr_codigo' TEXT,'crr_descripcion' TEXT,'sem_primera_materia' TEXT,'agd_telf1' TEXT,
	'agd_telf2' TEXT,'agd_email' TEXT,'tstd_descripcion' TEXT,'agd_docnro' TEXT,'agd_codigo' TEXT,'pns_codigo' TEXT,
	'mdl_codigo' TEXT,'mdl_descripcion' TEXT);

                CREATE TABLE IF NOT EXISTS 'Cnd_Directorios' (
                    'Clave' INTEGER,
                    'idcondominio' INTEGER,
                    'codigo' TEXT,
                    'descripcion' TEXT,
                    'codpadre' TEXT,
                    'nivel' INTEGER,
                    'codsub' TEXT,
                    'estado' INTEGER
                );
                
                CREATE TABLE IF NOT EXISTS 'Cnd_Documentos' (
                    'Clave' INTEGER,
                    'idcondominio' INTEGER,
                    'fec_publicacion' TEXT,
                    'nombrearchivo' TEXT,
                    'extension' TEXT,
                    'descripcion' TEXT,
                    'carpeta' TEXT,
                    'descargado' INTEGER,
                    'size' INTEGER,
                    'fec_caducidad' TEXT,
                    'carpeta_1' TEXT,
                    'carpeta_2' TEXT,
                    'item' INTEGER,
                    'estado' INTEGER
                );
                CREATE TABLE IF NOT EXISTS 'Cnd_IncidenciasDT' (
                    'IdCondo' INTEGER,
                    'IdCont' INTEGER,
                    'IdIncidencia' INTEGER,
                    'IdIncidenciaIdCont' INTEGER,
                    'IdAdmin' INTEGER,
                    'IdRespon' INTEGER,
                    'IdRespon1' INTEGER,
                    'rIdRespon1' INTEGER,
                    'Titulo' TEXT,
                    'Descripcion' TEXT,
                    'Notas' TEXT,
                    'Estado' INTEGER,
                    'Fecha' TEXT,
                    'Imagen3' BLOB,
                    'Imagen1' TEXT,
                    'IdTipo' INTEGER,
                    'Descrip_Tipo' TEXT,
                    'IdSubTipo' INTEGER,
                    'Descrip_SubTipo' TEXT,
                    'Clave' INTEGER PRIMARY KEY AUTOINCREMENT,
                    'FechaFin' TEXT,
                    'Imagen2' BLOB,
                    'Token' TEXT,
                    'Publico' INTEGER,
                    'Imagen4' BLOB,
                    'Imagen5' BLOB,
                    'Imagen6' BLOB,
                    'str_aux1' TEXT,
                    'str_aux2' TEXT,
                    'str_aux3' TEXT,
                    'str_aux4' TEXT,
                    'str_aux5' TEXT,
                    'int_aux1' INTEGER,
                    'int_aux2' INTEGER,
                    'int_aux3' INTEGER,
                    'int_aux4' INTEGER,
                    'int_aux5' INTEGER
                );
                CREATE TABLE IF NOT EXISTS 'Cnd_IncidenciasHD' (
                    'IdCondo' INTEGER,
                    'IdCont' INTEGER,
                    'IdIncidencia' INTEGER,
                    'Clave' INTEGER PRIMARY KEY AUTOINCREMENT,
                    'Fecha' TEXT,
                    'Nota' TEXT,
                    'Token' TEXT,
                    'Imagen1' BLOB,
                    'Imagen2' BLOB,
                    'Imagen3' BLOB,
                    'Imagen4' BLOB,
                    'Imagen5' BLOB,
                    'Imagen6' BLOB,
                    'str_aux1' TEXT,
                    'str_aux2' TEXT,
                    'str_aux3' TEXT,
                    'str_aux4' TEXT,
                    'str_aux5' TEXT,
                    'int_aux1' INTEGER,
                    'int_aux2' INTEGER,
                    'int_aux3' INTEGER,
                    'int_aux4' INTEGER,
                    'int_aux5' INTEGER
                );
            ";
            // Splitting leaves a whitespace-only piece after the last semicolon: seven statements
            // give eight pieces, and the check below skips the last one.
            foreach (var statement in script.Split(';'))
            {
                // Each statement is awaited before the next, and none runs inside a transaction. A
                // failure midway therefore keeps the tables already created and skips the rest.
                if (!string.IsNullOrWhiteSpace(statement))
                    await connection.ExecuteAsync(statement);
            }
        }
    }
}
