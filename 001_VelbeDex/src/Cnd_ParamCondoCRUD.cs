/*
 * Reads condominium parameter rows from the database at Variables.g_pathMaster through one
 * connection opened in the constructor, either for one site or for the whole table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using VelbeDex.Datos.Tablas;

namespace VelbeDex
{
    public class Cnd_ParamCondoCRUD
    {
        SQLiteConnection _sqlconnection;
        public Cnd_ParamCondoCRUD()
        {
            try
            {
                _sqlconnection = new SQLiteConnection(Variables.g_pathMaster, storeDateTimeAsTicks: true);

            }
            catch (Exception )
            {

            }
        }

        public IEnumerable<Cnd_ParamCondo> Get_Rol(string parametro, int idcondo)
        {
            // Returns every parameter row of site idcondo, which is bound to the ? marker.
            return   _sqlconnection.Query<Cnd_ParamCondo>("select * from cnd_paramcondo where idcondominio=? ", idcondo);
        }
        public IEnumerable<Cnd_ParamCondo> Get_Nombre()
        {
            // Returns all rows of every site as a list.
            return _sqlconnection.Table<Cnd_ParamCondo>().Select(t => t).ToList();
        }
    }

}
