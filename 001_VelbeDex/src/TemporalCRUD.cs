/*
 * Reads and updates the temporal table in the master SQLite database over a connection that each
 * instance opens for itself. The token updates need a token column. ExisteColumnaToken supplies
 * it, either by adding it to an existing table or by creating the whole table when inspecting the
 * table throws. TableExists is static and works on whatever connection it is given.
 */
namespace VelbeDex;
using SQLite;
using System.Collections.Generic;
using System.Linq;
public class TemporalCRUD
{
    SQLiteConnection _sqlconnection;
    public TemporalCRUD()
    {
            // The second argument tells sqlite-net to store DateTime values as ticks.
            _sqlconnection    = new SQLiteConnection (Variables.g_pathMaster,true);

    }
    public IEnumerable<Datos.Tablas.Temporal> Get_TemporalDT()
    {
        string s = "";
        s="Select * from temporal";
        return _sqlconnection.Query<Datos.Tablas.Temporal>(s); 
    }
    public void UpdateToken(string token)
    {
          // There is no WHERE clause, so every row in temporal gets idRegistro 1 and the given
          // token.
          _sqlconnection.Execute ("update temporal set idRegistro=1, token=?", token);  

    }
    public void UpdateTokenSignal(string token)
    {
         // This also has no WHERE clause, so every row is changed, and it additionally sets
         // sem_primera_materia to 'OneSignal'.
         _sqlconnection.Execute ("update temporal set idRegistro=1,sem_primera_materia='OneSignal', token=?", token);  

    }

    public void ExisteColumnaToken()
    {
        // checks a table called "Temporal" for a column called "Token"
        try
        {
            // GetTableInfo lists the table's columns, and the ALTER runs only when none of them is
            // named exactly token.
            if (!_sqlconnection.GetTableInfo("Temporal").Any(x => x.Name.Equals("token")))
            {
                _sqlconnection.Execute("ALTER TABLE Temporal ADD COLUMN token text Default ''");
            }
        }
        catch (Exception)
        {
           
            // Any exception from the check or the ALTER ends up here, and the table is then
            // created with the token column already present, defaulting to ''.
            string t = " CREATE TABLE Temporal (idCont	INTEGER,Email TEXT, Nombre	TEXT, Ingreso	INTEGER,idCondominio	INTEGER,Tipo	INTEGER,";
            t = t + "  TPerso INTEGER, idTorre INTEGER,Piso INTEGER,Depto	INTEGER, NombreCondominio	TEXT,NombreTorre TEXT,idRegistro TEXT,";
            t = t+ "Password TEXT, PasswordAnt TEXT, RecordarPass TEXT,PicProfile BLOB, Almacenamiento INTEGER,Camara INTEGER,Contactos INTEGER,";
            t = t + "Ubicacion	INTEGER,Telefono INTEGER, MisReservas INT Default 0, token text Default '')";
            _sqlconnection.Execute(t);
        }       
    }
    /// <summary>
    /// T's class name is looked up in sqlite_master. ExecuteScalar yields null when no table row
    /// matches, so the result is true only when a table of exactly that name exists.
    /// </summary>
    public static bool TableExists<T>(SQLiteConnection connection)
    {
        // Obtén el nombre de la tabla a partir del tipo T
        string tableName = typeof(T).Name;

        // Ejecuta una consulta SQL para verificar si la tabla existe
        return connection.CreateCommand("SELECT name FROM sqlite_master WHERE type='table' AND name=?", tableName).ExecuteScalar<string>() != null;
    }

}
