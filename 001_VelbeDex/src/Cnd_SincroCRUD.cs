/*
 * Records synchronization entries in the Cnd_Sincro table of the Variables.g_pathMaster database
 * and finds the latest one for a given person (idcont) and site.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using VelbeDex.Datos.Tablas;

namespace VelbeDex
{
    public class Cnd_SincroCRUD
    {
        SQLiteConnection _sqlconnection;
        public Cnd_SincroCRUD()
        {
            _sqlconnection = new SQLiteConnection(Variables.g_pathMaster, storeDateTimeAsTicks: true);
        }

        public IEnumerable<Cnd_Sincro> Get_UltimaFechaSincronizacion(int idcont, int idcondo)
        {
            // Zero or one row: the entry with the greatest fec_sincronizacion for this idcont and
            // site, or an empty sequence when none was recorded.
            return _sqlconnection.Query<Cnd_Sincro>("select * from cnd_sincro where idcont=? and idcondominio=? order by fec_sincronizacion desc limit 1", idcont, idcondo);

        }
        public IEnumerable<Cnd_Sincro> Get_Nombre()
        {
            return _sqlconnection.Table<Cnd_Sincro>().Select(t => t).ToList();
        }

        public void Add_Sync(Cnd_Sincro syncro)
        {
            try
            {
                // Any insert failure reaches the caller as the original SQLiteException.
                _sqlconnection.Insert(syncro);
            } 
            catch (SQLiteException )
            {
                throw ;
            }
            
        }
    }
}
