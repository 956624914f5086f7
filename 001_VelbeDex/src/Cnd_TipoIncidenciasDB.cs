/*
 * Manages incident types in Cnd_TipoIncidencias of the Variables.g_pathMaster database and reads
 * incident details from Cnd_IncidenciasDT. ExisteColumnaEstado adds an estado column to the type
 * and subtype tables when it is missing. ActualizarTipos renames type 903 and adds subtypes for it
 * under idcondo 999, but acts only while the current site's type 903 is described as 'Sugerencia'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using VelbeDex;
using VelbeDex.Datos.Tablas;

namespace VelbeDex
{
    public class Cnd_TipoIncidenciasDB
    {
        SQLiteConnection _sqlconnection;

        public Cnd_TipoIncidenciasDB()
        {
            _sqlconnection = new SQLiteConnection(Variables.g_pathMaster, storeDateTimeAsTicks: true);
        }

        public void BorrarCnd_TipoIncidencias()
        {
            // Deletes every type of every site.
            _sqlconnection.Execute("delete from Cnd_TipoIncidencias");
        }

        public IEnumerable<VelbeDex.Datos.Tablas.Cnd_TipoIncidencias> GetCnd_TipoIncidencias()
        {
            // sqlite-net turns the idTipo < Variables.r_transacciones filter into SQL, while the
            // ordering by Descrip_Tipo runs in memory after ToList; rows of all sites are
            // returned.
            return _sqlconnection.Table<VelbeDex.Datos.Tablas.Cnd_TipoIncidencias>().Where(t => t.idTipo < Variables.r_transacciones).ToList().OrderBy(t=> t.Descrip_Tipo);
        }

        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDT(int idcondo)
        {
            // Incident detail rows of one site, matched on IdCondo.
            return _sqlconnection.Table<Cnd_IncidenciasDT>().Where(t => t.IdCondo== idcondo).ToList();
        }
        public VelbeDex.Datos.Tablas.Cnd_TipoIncidencias GetCnd_TipoIncidencias(int idCondo)
        {
            // First type row of that site in table order, or null when the site has none.
            return _sqlconnection.Table<VelbeDex.Datos.Tablas.Cnd_TipoIncidencias>().FirstOrDefault(t => t.idCondo == idCondo);
        }

        public VelbeDex.Datos.Tablas.Cnd_TipoIncidencias GetCnd_NombreTipoIncidencias(int idTipo)
        {
            // Matches the current Variables.g_condo and idTipo; null when absent, which the ?. in
            // ActualizarTipos turns into a non-matching comparison, so nothing runs.
            return _sqlconnection.Table<VelbeDex.Datos.Tablas.Cnd_TipoIncidencias>().FirstOrDefault(t => t.idCondo == Variables.g_condo && t.idTipo == idTipo);
        }
        public void ActualizarTipos()
        {
            string comando = "";
            // Does nothing when the current site has no type 903. This reads the
            // current site's row, but the updates that follow only change rows with idcondo 999.
            if (GetCnd_NombreTipoIncidencias(903)?.Descrip_Tipo == "Sugerencia")
            {
                // When g_condo is 999, these two updates rewrite every type 903 row of that site
                // to 'Mensajes' or 'Sugerencias', so a later call no longer matches 'Sugerencia'
                // and the inserts below are not repeated.
                comando = "update Cnd_TipoIncidencias set Descrip_Tipo='Mensajes' where idcondo=999 and idtipo=903";
                _sqlconnection.Execute(comando);

                comando = "update Cnd_TipoIncidencias set Descrip_Tipo='Sugerencias' where idcondo=999 and idtipo=903 and idsubtipo=1";
                _sqlconnection.Execute(comando);

                // These inserts write estado, so the column must already exist in
                // Cnd_Subtipoincidencias, which ExisteColumnaEstado ensures.
                comando = "insert into Cnd_Subtipoincidencias (clave,idtipo,idsubtipo,idcondo, estado,descrip_subtipo) values ";
                comando += "(24,903,2,999,0,'Incidentes')";
                _sqlconnection.Execute(comando);
                
                comando = "insert into Cnd_Subtipoincidencias (clave,idtipo,idsubtipo,idcondo, estado,descrip_subtipo) values ";
                comando += "(25,903,3,999,0,'Objetos Perdidos')";
                _sqlconnection.Execute(comando);

                comando = "insert into Cnd_Subtipoincidencias (clave,idtipo,idsubtipo,idcondo, estado,descrip_subtipo) values ";
                comando += "(25,903,4,999,0,'Avisos')";
                _sqlconnection.Execute(comando);
                
               
            }   

        }

        public void ExisteColumnaEstado()
        {
            // GetTableInfo lists the table's columns; the ALTER runs only when no column is named
            // exactly 'estado', so repeated calls add nothing once it exists.
            var columnInfo = _sqlconnection.GetTableInfo("Cnd_TipoIncidencias").Any(x => x.Name.Equals("estado"));

            //If the column does not exist
            if (!columnInfo)
            {
                //Create the column
                _sqlconnection.Execute("ALTER TABLE Cnd_TipoIncidencias ADD COLUMN estado INT Default 0");
            }

            // Same check for the subtype table; rows already present get estado 0 from the column
            // default.
            var columnInfo2 = _sqlconnection.GetTableInfo("Cnd_SubTipoIncidencias").Any(x => x.Name.Equals("estado"));

            //If the column does not exist
            if (!columnInfo2)
            {
                //Create the column
                _sqlconnection.Execute("ALTER TABLE Cnd_SubTipoIncidencias ADD COLUMN estado INT Default 0");
            }
        }


        public void AddTipoCnd_Incidencias(VelbeDex.Datos.Tablas.Cnd_TipoIncidencias student)
        {
            _sqlconnection.Insert(student);
        }
    }
}
