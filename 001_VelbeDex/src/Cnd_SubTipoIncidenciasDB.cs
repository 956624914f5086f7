/*
 * Manages incident subtypes in Cnd_SubTipoIncidencias of the Variables.g_pathMaster database: it
 * clears the table, runs raw SQL, inserts rows and offers several lookups. The main lookup picks
 * its filter from Variables.g_tipoPerso, read at each call, so the same arguments can return
 * different rows depending on that value.
 */
using SQLite;
using VelbeDex;
using VelbeDex.Datos.Tablas;
using System.Collections.Generic;
using System.Linq;

namespace VelbeDex
{
    public class Cnd_SubTipoIncidenciasDB
    {
        SQLiteConnection _sqlconnection;
        public Cnd_SubTipoIncidenciasDB()
        {
            _sqlconnection = new SQLiteConnection(Variables.g_pathMaster, storeDateTimeAsTicks: true);
        }

        
        public void BorrarCnd_SubTipoIncidencias()
        {
            // Deletes every subtype of every site.
            _sqlconnection.Execute("delete from Cnd_SubTipoIncidencias");
        }

        public void EjecutarSql(string sql)
        {
            _sqlconnection.Execute(sql);
        }



        public IEnumerable<Cnd_SubTipoIncidencias> GetCnd_SubTipoIncidencias(int p_id, int p_idCondo)
        {
            string consulta;
            // For g_tipoPerso 8 or 3, every subtype of p_idCondo is returned; for 2 or 1, subtype
            // 50 is left out; any other value keeps only rows of type p_id with idsubtipo below
            // 50. p_id therefore affects only the default branch.
            switch (Variables.g_tipoPerso)
            {
                case 8:
                    
                    consulta = "select * from Cnd_SubTipoIncidencias where idCondo =" + p_idCondo.ToString();
                    break;
                case 3:
                        consulta = "select * from Cnd_SubTipoIncidencias where idCondo =" + p_idCondo.ToString();
                        break;
                case 2:
                        consulta = "select * from Cnd_SubTipoIncidencias where idCondo =" + p_idCondo.ToString() + " and idsubtipo <> " + 50.ToString();
                        break;
                case 1:

                    consulta = "select * from Cnd_SubTipoIncidencias where idCondo =" + p_idCondo.ToString()+ " and idsubtipo <> " + 50.ToString();
                    break;

                default:

                    consulta = "select * from Cnd_SubTipoIncidencias where idCondo =" + p_idCondo.ToString() + " and idTipo=" + p_id.ToString()+ " and idsubtipo < 50";
                    break;
            }

            return _sqlconnection.Query<Cnd_SubTipoIncidencias>(consulta);
        }


        public IEnumerable<Cnd_SubTipoIncidencias> GetCnd_SubTipoIncidencias()
        {
            // Every row of every site, as a list.
            return _sqlconnection.Table<Cnd_SubTipoIncidencias>().Select(t => t).ToList();
        }

        public Cnd_SubTipoIncidencias GetCnd_SubTipoIncidencias(int id)
        {
            // Matches on idTipo, not on Clave, across all sites, and returns the first match or
            // null.
            return _sqlconnection.Table<Cnd_SubTipoIncidencias>().FirstOrDefault(t => t.idTipo == id);
        }

        public Cnd_SubTipoIncidencias GetCnd_SubTipoIncidenciasxClave(int clave)
        {
            // Looks a row up by its Clave column; null when no row has that value.
            return _sqlconnection.Table<Cnd_SubTipoIncidencias>().FirstOrDefault(t => t.Clave == clave);
        }

        public void AddSubTipoCnd_Incidencias(Cnd_SubTipoIncidencias student)
        {
            _sqlconnection.Insert(student);
        }
    }
}
