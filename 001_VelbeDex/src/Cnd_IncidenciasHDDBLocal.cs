/*
 * Inserts Cnd_IncidenciasHD rows into the database at Variables.g_pathCnd through one connection
 * opened in the constructor, which stores DateTime values as ticks.
 */
using SQLite;
using VelbeDex.Datos.Tablas;
namespace VelbeDex
{
    public class Cnd_IncidenciasHDDBLocal
    {
        SQLiteConnection _sqlconnection;
        public Cnd_IncidenciasHDDBLocal()
        {
            _sqlconnection = new SQLiteConnection(Variables.g_pathCnd, storeDateTimeAsTicks: true);

        }
        public void AddCnd_IncidenciasHDLocal(Cnd_IncidenciasHD student)
        {
            _sqlconnection.Insert(student);
        }
    }

}
