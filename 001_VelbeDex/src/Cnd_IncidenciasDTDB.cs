/*
 * Reads and writes the Cnd_IncidenciasDT table of the master SQLite database through a single
 * connection that the constructor opens and CerrarConexion closes, and which every method in
 * between shares. Most queries filter by community (idcondo) and incident (idincidencia), and many
 * also filter by contact (idcont), responder (idrespon) and follow-up number (idincidenciaidcont).
 * The two large query builders do not take all their choices from their arguments: they pick the
 * SQL from globals in Variables, such as the current form, menu option, user type and stored
 * responder ids. Those globals must be set before calling. Sync-oriented reads select rows by
 * their token column, and a raw-SQL entry point lets callers run their own statements on the same
 * connection.
 */
using SQLite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VelbeDex
{
    /// <summary>
    /// Each instance owns its own connection, so two instances hold two independent connections to
    /// the same database file.
    /// </summary>
    public class Cnd_IncidenciasDTDB
    {
   
        /// <summary>
        /// Opened in the constructor and shared by every method; it is only released through
        /// CerrarConexion.
        /// </summary>
        private SQLiteConnection _sqlconnection;
        public Cnd_IncidenciasDTDB()
        {
            // The second argument of the sqlite-net constructor tells it to store and bind
            // DateTime values as ticks, which affects how the fecha comparison in
            // GetCnd_IncidenciasDT_Sin_Sincro is evaluated.
            _sqlconnection = new SQLiteConnection(Variables.g_pathMaster, true);

        }
        /// <summary>
        /// Every method of this instance uses the connection closed here, so callers finish all
        /// their queries first and call this last.
        /// </summary>
        public void CerrarConexion()
        {
            _sqlconnection.Close();
        }

        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDT(int idcondo)
        {
            // The Where lambda is translated by sqlite-net into a SQL filter on the community
            // column, so only that community's rows are read from disk. The second ToList only
            // copies the already materialized list.
            var rows = _sqlconnection.Table<Cnd_IncidenciasDT>().Where(t => t.IdCondo == idcondo).ToList();
            return rows.ToList();
        }
    
        public void BorrarFilasDuplicadasDT(int idcondo)
        {
            // Duplicates are rows of this community sharing idcondo, idcont, idincidencia and
            // idincidenciaidcont; only the one with the lowest rowid is kept. The subquery is
            // limited to this community, and so is the outer delete, so rows of other
            // communities are left untouched.
            string sql = "delete from cnd_IncidenciasDT where idcondo=" + idcondo + " and rowid not in (select min(rowid) from cnd_IncidenciasDT where idcondo=" + idcondo + " group by idcondo, idcont, idincidencia, idincidenciaidcont)";

            // Example: three rows of the same community and key with rowids 4, 9 and 12 leave only
            // rowid 4. Execute returns the number of deleted rows, but that count is discarded.
            _sqlconnection.Execute(sql);
        }
        public Cnd_IncidenciasDT GetCnd_IncidenciasDT(int id, int idcondo)
        {
  
            // Returns null when no row matches. Since there is no ordering, which of several
            // follow-ups of the same incident comes back is left to SQLite's scan order.
            var getCnd_IncidenciasDT = _sqlconnection.Table<Cnd_IncidenciasDT>().FirstOrDefault(t => t.IdIncidencia == id && t.IdCondo == idcondo);
 
            return getCnd_IncidenciasDT;
        }
        /// <summary>
        /// Builds one SELECT from Variables.g_Frm and Variables.g_OpcionMenu, and then runs it. The
        /// idcont, idrespon, notas and gtipoUser arguments, together with the global responder ids,
        /// decide the filters inside each branch.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasDT> Get_IncidenciasDT_Detalle(int idcondo, int id, int idcont, int gtipoUser, int idrespon = 999999, int idrespon1 = 0, int agrupa = 0, bool notas = true)
        {
            string sql = "";
            bool user;
            bool respon;
            user = false;
            respon = false;
            // The user flag records whether the requested contact is the caller's own (idcont
            // equals gtipoUser). The respon flag records whether no responder was given (idrespon
            // is 0).
            if (idcont == gtipoUser)
            {
                user = true;
            }
            if (idrespon == 0)
            {
                respon = true;
            }

            switch (Variables.g_Frm)
            {
                case "FrmIncidenciasHD":
                    switch (Variables.g_OpcionMenu)
                    {
                        case "Mis incidentes":
                           
                            // Under FrmIncidenciasHD with "Mis incidentes", a query is built only
                            // for the caller's own contact when a specific responder was passed.
                            if(user == true && respon==false)
                            {
                                // The condition idIncidenciaidCont > 1 leaves out follow-up number
                                // 1 of each incident, and estado <> 2 leaves out rows in state 2.
                                sql = " SELECT t.* FROM   Cnd_IncidenciasDT t where t.idIncidenciaidCont > 1 and t.estado <> 2 ";

                                // The integers are concatenated as decimal text. For example,
                                // idcont 15, idcondo 3 and id 40 produce "and t.idcont = 15 AND
                                // t.idCondo = 3 AND t.idIncidencia =40", followed by the
                                // admin-type exclusion.
                                sql+= " and t.idcont = " + idcont + " AND t.idCondo = " + idcondo + " AND t.idIncidencia =" + id + " and t.idtipo !=" + Variables.idtipoADMIN ;

                                // In SQLite, a NULL notes value makes "notas != ''" evaluate to
                                // NULL. So this filter drops rows with NULL notes as well as rows
                                // with empty notes.
                                if (notas == true)
                                {
                                    sql = sql + " and t.notas !=''";
                                }
                            }

                            break;

                        // Unlike "Mis incidentes", this branch does not depend on the user or
                        // respon flags. It also requires idrespon >= 0, which drops NULL
                        // responders.
                        case "Otros incidentes":

                            sql = "select t.* from cnd_IncidenciasDT t  ";
                            sql = sql + "where t.idIncidenciaidCont > 1 and t.estado <> 2 and t.idrespon >= 0 ";

                            sql = sql + " and t.idcont = " + idcont + " AND t.idCondo = " + idcondo + " AND t.idIncidencia =" + id + " and t.idtipo !=" + Variables.idtipoADMIN  ;

                            if (notas == true)
                            {
                                sql = sql + " and t.notas !=''";
  
                            }

                            break;

                    }
                    break;

                case "Detalle":
                    switch (Variables.g_OpcionMenu)
                    {
                        case "Mis incidentes":
                            // When both global responder ids equal 999999, no responder filter is
                            // applied and rows come in date order. Otherwise, only rows for
                            // idrespon or for an unassigned responder (0 or NULL) are kept,
                            // ordered by follow-up number.
                            if (Variables.g_idrespon1 == 999999 && Variables.g_idrespon == 999999)
                            {
                                // The "Mis incidentes" detail uses gtipoUser as the contact,
                                // whatever idcont was passed. It also requires estado > 0, so
                                // state 0 rows are dropped as well as state 2 rows.
                                sql = "select * from Cnd_IncidenciasDT where( estado > 0 and estado <> 2 and idcont=" + gtipoUser +
            " and idcondo =" + idcondo + " and idincidenciaidcont > 0 and idincidencia =" + id + " and idtipo != " + Variables.idtipoADMIN + ") order by fecha ";
                            }
                            else
                            {
                                sql = "select * from Cnd_IncidenciasDT where(idcont=" + gtipoUser + " and idcondo =" + idcondo + " " +
                                "and idincidenciaidcont > 0 and idincidencia =" + id + "" +
                                "" + " and idtipo != " + Variables.idtipoADMIN + "" +
                                " and estado > 0 " +
                                " and estado <> 2" +
                                ") and(idrespon =" + idrespon + " or idrespon = 0 or idrespon is null) " +
                                " order by idincidenciaidCont ";
                            }
                            break;
                        case "Otros incidentes":
                            if (Variables.g_idrespon1 == 999999 && Variables.g_idrespon == 999999)
                            {
                                // The "Otros incidentes" detail differs from the branch above only
                                // in taking the contact from the idcont argument.
                                sql = "select* from Cnd_IncidenciasDT where( estado > 0 and estado <> 2 and idcont=" + idcont +
            " and idcondo =" + idcondo + " and idincidenciaidcont > 0 and idincidencia =" + id + " and idtipo != " + Variables.idtipoADMIN + ") order by fecha ";
                            }
                            else
                            {
                                sql = "select* from Cnd_IncidenciasDT where(" +
                                     "idcont =" + idcont + " and idcondo =" + idcondo + " and idincidenciaidcont > 0 and " +
                                     "idincidencia =" + id + " and idtipo != " + Variables.idtipoADMIN + "" +
                                     " and estado > 0  and estado <> 2" +
                                     ") and(idrespon = " + idrespon + " or idrespon=0 or idrespon is null) order by idincidenciaidCont ";
                            }
                            break;
                    }

                    break;

            }



            // sqlite-net maps each selected column onto the property of the same name in
            // Cnd_IncidenciasDT and returns the rows as a list.
            var result = _sqlconnection.Query<Cnd_IncidenciasDT>(sql);
            return result;
        }


        /// <summary>
        /// Returns the follow-up rows of incident id in a community. The query is chosen first by
        /// Variables.g_idtipo (admin type or any other) and then by the contact, the responder and
        /// several form globals. Every path returns from inside the switch, so exactly one query
        /// runs per call.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDT_Param(int idcondo, int id, int idcont, int gtipoUser, int idrespon = 999999, int idrespon1 = 0, int agrupa = 0)
        {
            string selectSql = "";
            string fromSql = "";
            string groupSql = "";
            string sql = "";


            switch (Variables.g_idtipo)
            {
                case Variables.idtipoADMIN:
                    // When the requested contact is the stored admin contact, the result is either
                    // one opening row per responder or, from the DetalleCabeceraTrx form, the full
                    // thread for one responder.
                    if (idcont == Variables.g_idAdmin)
                    {
                        if (Variables.g_vieneDeFormulario != "DetalleCabeceraTrx")
                        {

                            // The subquery picks the lowest follow-up number for each responder
                            // within this incident and community, so the result holds one opening
                            // row per responder.
                            var cnd_listaIncidencias_1 =
                                _sqlconnection.Query<Cnd_IncidenciasDT>("SELECT a.* FROM Cnd_IncidenciasDT a INNER JOIN  (SELECT idRespon, MIN(idIncidenciaidCont) as idIncidenciaidCont  FROM Cnd_IncidenciasDT WHERE idincidencia = ? and idcondo = ? GROUP BY idRespon) AS b   ON a.idRespon = b.idRespon AND a.idIncidenciaidCont = b.idIncidenciaidCont  and a.idincidencia = ? and a.idcondo = ? order by b.idIncidenciaidCont ", new object[] { id, idcondo, id, idcondo });

                            return cnd_listaIncidencias_1;
                        }
                        else
                        {
                            // The rows are those assigned to idrespon or not yet assigned
                            // (responder 0 or NULL), ordered by follow-up number, and are not
                            // filtered by contact.
                            var cnd_listaIncidencias_1 =
                            _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where ((idincidenciaidcont > 0 and idincidencia=?) and (idrespon=? or idrespon=0 or idrespon is null)) and idcondo=? order by idincidenciaidCont ", new object[] { id, idrespon, idcondo });

                            return cnd_listaIncidencias_1;

                        }
                    }
                    else
                    {
                        // A stored follow-up number of 1 selects the admin-authored rows of the
                        // contact: all of them when the contact is its own responder, or only
                        // those for idrespon or unassigned otherwise.
                        if (Variables.g_idIncidenciaidcont == 1 && Variables.g_idtipo == Variables.idtipoADMIN)
                        {
                            if(idcont == idrespon)
                            {
                                // The arguments are bound in placeholder order: incident, contact,
                                // admin type, community.
                                var cnd_listaIncidencias_3 =
                            _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where ((idincidenciaidcont > 0 and idincidencia=?) and (idcont=? and idtipo=?)) and idcondo=? order by idincidenciaidCont ", new object[] { id, idcont, Variables.idtipoADMIN, idcondo });

                                return cnd_listaIncidencias_3;
                            }
                            else
                            { 
                            // The arguments are bound in order. The second placeholder is compared
                            // with idtipo and receives the admin type, and the third is compared
                            // with idcont and receives idcont.
                            var cnd_listaIncidencias_3 =
                            _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where ((idincidenciaidcont > 0 and idincidencia=? and idtipo=? and idcont=?) and (idrespon=? or idrespon=0 or idrespon is null)) and idcondo=? order by idincidenciaidCont ", new object[] { id, Variables.idtipoADMIN, idcont, idrespon, idcondo });

                            return cnd_listaIncidencias_3; 
                            }
                        }
                        // For the caller's own contact with no responder given, the result is the
                        // latest admin-type follow-up for each responder. The inner query groups
                        // the contact's rows by responder and takes the highest follow-up number
                        // as vv, and the join keeps the row holding that number.
                        if (idcont == gtipoUser && idrespon ==0 )
                        {

                            selectSql = " SELECT * FROM Cnd_IncidenciasDT Inner JOin (SELECT idcont, idrespon, MAX(idIncidenciaidCont) as vv, idincidencia ";
                            fromSql = " FROM Cnd_IncidenciasDT   where(idcont =" + idcont + ") AND(idCondo = " + idcondo + ") AND(idIncidenciaidCont > 0) AND(idIncidencia = " + id + " and(idtipo = " + Variables.idtipoADMIN + " ))";
                            groupSql = " GROUP BY idcont, idincidencia, idRespon) f on f.idcont = cnd_incidenciasdt.idcont and f.idIncidencia = Cnd_IncidenciasDT.idIncidencia and f.vv = Cnd_IncidenciasDT.idIncidenciaidCont";
                            sql = selectSql + fromSql + groupSql;

                            var cnd_listaIncidencias_3 =
                            _sqlconnection.Query<Cnd_IncidenciasDT>(sql);

                            return cnd_listaIncidencias_3;
                        }
                        else
                        {

                            // The two queries below share the same text but swap the roles of the
                            // arguments. "SoloMisTransacciones" binds gtipoUser as the contact and
                            // idrespon as the responder, while any other form binds idcont as the
                            // contact and gtipoUser as the responder.
                            if (Variables.g_Formulario == "SoloMisTransacciones")
                            {
                                var cnd_listaIncidencias_4 =
                                _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where (idcont=? and idcondo=? and idincidenciaidcont > 0 and idincidencia=? and idtipo=?) and (idrespon=? or idrespon=0 or idrespon is null) order by idincidenciaidCont ", new object[] { gtipoUser, idcondo, id, Variables.idtipoADMIN, idrespon });

                                return cnd_listaIncidencias_4;
                            }
                            else
                            {
                                var cnd_listaIncidencias_4 =
                                _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where (idcont=? and idcondo=? and idincidenciaidcont > 0 and idincidencia=? and idtipo=?) and (idrespon=? or idrespon=0 or idrespon is null) order by idincidenciaidCont ", new object[] { idcont, idcondo, id, Variables.idtipoADMIN, gtipoUser });

                                return cnd_listaIncidencias_4;
                            }
                        }

                    }
                   
                // The non-admin path mirrors the admin one, but it excludes admin-type rows
                // instead of requiring them.
                default:

                    if (idcont == Variables.g_idAdmin)
                    {
                        if (Variables.g_vieneDeFormulario != "DetalleCabeceraTrx")
                        {

                            // Unlike the admin branch, the subquery here groups the whole table by
                            // responder without an incident or community limit. The outer
                            // condition then keeps only the minimum-follow-up rows that belong to
                            // incident id.
                            var cnd_listaIncidencias_1 =
                                _sqlconnection.Query<Cnd_IncidenciasDT>("SELECT a.* FROM Cnd_IncidenciasDT a INNER JOIN  (SELECT idRespon, MIN(idIncidenciaidCont) as idIncidenciaidCont  FROM Cnd_IncidenciasDT  GROUP BY idRespon) AS b   ON a.idRespon = b.idRespon AND a.idIncidenciaidCont = b.idIncidenciaidCont  and a.idincidencia = ? order by b.idIncidenciaidCont ", new object[] { id, idcont });

                            return cnd_listaIncidencias_1;
                        }
                        else
                        {
                            var cnd_listaIncidencias_1 =
                            _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where ((idincidenciaidcont > 0 and idincidencia=?) and (idrespon=? or idrespon=0 or idrespon is null)) and idcondo=? order by idincidenciaidCont ", new object[] { id, idrespon, idcondo });

                            return cnd_listaIncidencias_1;

                        }
                    }
                    else
                    {
                        // A stored follow-up number of 2 chooses among three queries by responder:
                        // the contact's own thread when it is its own responder, the contact's own
                        // or unassigned rows when no responder was given, or a given responder's
                        // rows.
                        if (Variables.g_idIncidenciaidcont == 2 && Variables.g_idtipo != Variables.idtipoADMIN)
                        {
                            if(idcont == idrespon)
                            {
                                var cnd_listaIncidencias_3 =
                            _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where ((idincidenciaidcont > 0 and idincidencia=?) and (idcont=? and idtipo !=" + Variables.idtipoADMIN + ")) and idcondo=? order by idincidenciaidCont ", new object[] { id, idcont, idcondo });

                                return cnd_listaIncidencias_3;



                            }
                            else if(idrespon==0)
                            {
                                // With no responder given, idcont itself is used as the responder
                                // to match, so the contact's self-assigned and unassigned rows are
                                // returned.
                                selectSql = "select * from Cnd_IncidenciasDT where ((idincidenciaidcont > 0 and idincidencia =" + id + " and idtipo !=" + Variables.idtipoADMIN + " "
                                  + "and idcont=" + idcont + ") and (idrespon=" + idcont + "  or idrespon=0 or idrespon is null)) and idcondo="+idcondo + "" + " order by idincidenciaidCont ";

                                var cnd_listaIncidenciabis =
                                _sqlconnection.Query<Cnd_IncidenciasDT>(selectSql);

                                return cnd_listaIncidenciabis;
                            }
                            else
                            {

                                selectSql = "select * from Cnd_IncidenciasDT where ((idincidenciaidcont > 0 and idincidencia =" + id + " and idtipo !=" + Variables.idtipoADMIN + " "
    + "and idcont=" + idcont + ") and (idrespon=" + idrespon + "  or idrespon=0 or idrespon is null)) and idcondo="
    + idcondo + "" + " order by idincidenciaidCont ";

                                var cnd_listaIncidenciabis =
                                _sqlconnection.Query<Cnd_IncidenciasDT>(selectSql);

                                return cnd_listaIncidenciabis;
                            }

                        }
                        else
                        {

                            // Returns the latest follow-up per responder for the caller's own
                            // contact. Example: responder 7 has follow-ups 2, 3 and 5 for this
                            // incident, so only the row numbered 5 survives the join. Rows with a
                            // NULL responder never satisfy the equality join and are dropped.
                            if (idcont == gtipoUser  && idrespon ==0)
                            {

                                sql = "  SELECT t.* FROM   Cnd_IncidenciasDT t  inner JOIN  (SELECT idcont, idIncidencia, idrespon, MAX(idIncidenciaidCont) AS TidIncidenciaidCont FROM Cnd_IncidenciasDT ";
                                sql = sql + "   GROUP BY idcont, idIncidencia, idrespon ) maxp ON  maxp.idcont = t.idcont";
                                sql = sql + " AND maxp.idincidencia = t.idincidencia   AND maxp.tidincidenciaidcont = t.idIncidenciaidCont";
                                sql = sql + " AND maxp.idRespon = t.idrespon  where t.idIncidenciaidCont > 1  ";

                                sql = sql + " and t.idcont = " + idcont + " AND t.idCondo = " + idcondo + " AND t.idIncidencia =" + id + " and t.idtipo !=" + Variables.idtipoADMIN;


                                var cnd_listaIncidencias_2 =
                                _sqlconnection.Query<Cnd_IncidenciasDT>(sql);

                                return cnd_listaIncidencias_2;
                            }
                            else
                            {
                                // The branch now depends on Variables.g_Formulario, which is
                                // compared here against menu captions rather than against
                                // Variables.g_OpcionMenu.
                                if(Variables.g_Formulario=="Mis incidentes")

                                {
                                    // As in the detail query, the value 999999 in both global
                                    // responder ids turns off the responder filter. In this branch
                                    // the contact is always gtipoUser.
                                    if (Variables.g_idrespon1 == 999999 && Variables.g_idrespon == 999999)
                                    {
                                        sql = "" +
                                        "select " +
                                        "* from Cnd_IncidenciasDT where(idcont=" + gtipoUser + " and idcondo =" + idcondo + " " +
                                        "and idincidenciaidcont > 0 and idincidencia =" + id + "" + " " + "" +
                                        "and idtipo != " + Variables.idtipoADMIN + ") order by idincidenciaidCont ";

                                        var cnd_listaIncidencias_2 =
                                        _sqlconnection.Query<Cnd_IncidenciasDT>(sql);

                                        return cnd_listaIncidencias_2;
                                    }
                                    else
                                    {

                                        sql = "select* from Cnd_IncidenciasDT where(idcont=" + gtipoUser + " and idcondo =" + idcondo + " " +
                                    "and idincidenciaidcont > 0 and idincidencia =" + id + "" +
                                    "" + " and idtipo != " + Variables.idtipoADMIN + "" +
                                    ") and(idrespon =" + idrespon + " or idrespon = 0 or idrespon is null) " +
                                    " order by idincidenciaidCont ";


                                        var cnd_listaIncidencias_2 =
                                        _sqlconnection.Query<Cnd_IncidenciasDT>(sql);



                                        return cnd_listaIncidencias_2;
                                    }
                                }
                                else
                                {
                                    if (Variables.g_Formulario == "Otros incidentes")

                                    {
                                        // Without a responder filter, this returns every non-admin
                                        // row of the incident in the community, from any contact,
                                        // with no ordering.
                                        if (Variables.g_idrespon1 == 999999 && Variables.g_idrespon == 999999)
                                        {

                                            sql = "select * from Cnd_IncidenciasDT where(" +
                                                                  "idcondo =" + idcondo + " and idincidenciaidcont > 0 and" +
                                                                  " idincidencia =" + id + " and idtipo != " + Variables.idtipoADMIN + "" +
                                                ") ";

                                            var cnd_listaIncidenciabis =
                                            _sqlconnection.Query<Cnd_IncidenciasDT>(sql);

                                            return cnd_listaIncidenciabis;
                                        }
                                        else
                                        {

                                            if (Variables.g_vieneDeFormulario == "Detalle")
                                            {
                                                // Coming from the Detalle form, the responder
                                                // condition depends on whether the caller is the
                                                // requested responder. If so, the rows kept are
                                                // those whose responder is 0 or someone other than
                                                // idcont. Otherwise, the rows kept are those whose
                                                // responder is 0 or idrespon.
                                                if (gtipoUser == idrespon)
                                                {
                                                    sql = "select * from Cnd_IncidenciasDT where (idcont =" + idcont + " and idcondo =" + idcondo
                            + " and idincidencia =" + id + " and idtipo !=" + Variables.idtipoADMIN
                            + ") and ( idRespon=NULL or idrespon =0 or idrespon <>" + idcont + ")";
                                                }
                                                else
                                                {
                                                    sql = "select * from Cnd_IncidenciasDT where (idcont =" + idcont + " and idcondo =" + idcondo 
                                                    + " and idincidencia =" + id + " and idtipo !=" + Variables.idtipoADMIN

                                             + ") and ( idRespon=NULL or idrespon =0 or idrespon ="+idrespon +")"; 
                                                }
                                            }
                                            else
                                            {
                                                // This builds the same
                                                // latest-follow-up-per-responder join as the branch
                                                // above for the caller's own contact.
                                                sql = "  SELECT t.* FROM   Cnd_IncidenciasDT t  inner JOIN  (SELECT idcont, idIncidencia, idrespon, MAX(idIncidenciaidCont) AS TidIncidenciaidCont FROM Cnd_IncidenciasDT ";
                                                sql = sql + "   GROUP BY idcont, idIncidencia, idrespon ) maxp ON  maxp.idcont = t.idcont";
                                                sql = sql + " AND maxp.idincidencia = t.idincidencia   AND maxp.tidincidenciaidcont = t.idIncidenciaidCont";
                                                sql = sql + " AND maxp.idRespon = t.idrespon  where t.idIncidenciaidCont > 1 ";

                                                sql = sql + " and t.idcont = " + idcont + " AND t.idCondo = " + idcondo + " AND t.idIncidencia =" + id + " and t.idtipo !=" + Variables.idtipoADMIN;

                                                // When Variables.g_Asignada is false, the join just
                                                // built is replaced by a plain query returning all
                                                // the contact's non-admin rows of the incident,
                                                // whatever their follow-up number.
                                                if (Variables.g_Asignada == false)
                                                {
                                                    sql = "Select * from Cnd_IncidenciasDT where idcondo=" + idcondo + " and idcont = " + idcont + " and idincidencia =" + id + " and idTipo !=" + Variables.idtipoADMIN;

                                                }

                                            }




                                            var cnd_listaIncidenciabis =
                                            _sqlconnection.Query<Cnd_IncidenciasDT>(sql);



                                            return cnd_listaIncidenciabis;
                                        }
                                    }
                                    else
                                    {
                                        // Any other form value restricts the result to follow-up
                                        // number 2 exactly.
                                        sql = "select * from Cnd_IncidenciasDT where (idcont =" + idcont + " and idcondo =" + idcondo +
                                    " and idincidenciaidcont =2 and idincidencia =" + id + " and idtipo != " + Variables.idtipoADMIN + ") and ( idRespon=NULL or idrespon =0 or idrespon <>" + idcont + ")";

                                        var cnd_listaIncidencias_2 =
                                        _sqlconnection.Query<Cnd_IncidenciasDT>(sql);


                                        return cnd_listaIncidencias_2;
                                    }

                                }

                            }



                        }
                        
                        
                    }

            }
        }

    
        //el idincidencia es IdInicidencia
        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDT_LastIdIndicendiaIdCont(int id, int idcondo)
        {
            // Sorted descending, so the first element holds the highest follow-up number of the
            // incident across all contacts.
            var rows = _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where idincidenciaidcont > 0 and idincidencia=? and idcondo= ? order by idincidenciaidCont DESC", new object[] { id, idcondo});
            return rows.ToList();
        }

        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDT_LastIdIndicendiaIdContASC(int id, int idcondo, int idcont)
        {
            // This is the same incident thread as above, limited to one contact and in ascending
            // order, so the first element is that contact's earliest follow-up.
            return _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where idincidenciaidcont > 0 and idincidencia=? and idcondo = ? and idcont=?" + " order by idincidenciaidCont ASC", new object[] { id, idcondo, idcont });
            
        }


        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDT_IdCont(int idCont, int idcondo)
        {

            // The result covers all incidents of the contact in the community, ordered only by
            // follow-up number, so follow-ups of different incidents interleave.
            return _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where idincidenciaidcont > 0 and idCont=? and idcondo=? order by idincidenciaidCont", new object[] { idCont, idcondo });
        }

        /// <summary>
        /// Passing anho as 1 drops the date filter. Otherwise, rows dated on or after anho-mes-dia
        /// are selected. In both modes, the user kind in Variables.g_tipoPerso decides whether rows
        /// are limited to one contact (kinds 1, 2 and 3) or cover the whole community (kind 8).
        /// </summary>
        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDT_SinRegVaciosSincro(int idcont, int idcondo, int anho, int mes, int dia)
        {
            string sql = "";

            if (anho == 1)
            {
                switch (Variables.g_tipoPerso)
                {
                    case 1: //Administrador
                        // Kinds 1, 2 and 3 build identical SQL here, so the branches differ only
                        // in their labels.
                        sql = "select * from Cnd_IncidenciasDT where " 
                            +" idincidenciaidcont > 1  " 
                            +" and idcont =" + idcont + " and idcondo =" + idcondo + "";
                        break;
                    case 2: // Consejo
                            sql = "select * from Cnd_IncidenciasDT where " 
                            +" idincidenciaidcont > 1  " 
                            +" and idcont =" + idcont + " and idcondo =" + idcondo + "";
                        break;
                    case 3: //Inquilino
                            sql = "select * from Cnd_IncidenciasDT where " 
                            +" idincidenciaidcont > 1 " 
                            + " and idcont =" + idcont + " and idcondo =" + idcondo + "";
                        break;
                    case 8:
                        // Kind 8 is not limited to a contact.
                        sql = "select * from Cnd_IncidenciasDT where "
                            + " idincidenciaidcont > 1 "
                            + " and idcondo =" + idcondo + "";
                        break;


                }



            }
            else

            {

                // Zero padding keeps the text comparison with strftime in numeric order. Month 3
                // becomes "03" and sorts before "11", whereas an unpadded "3" would sort after
                // "11" because "3" > "1".
                string s_anho = anho.ToString("D4"); //esto hace 2022 a (.ToString("0000")
                string s_mes = mes.ToString("D2");
                string s_dia = dia.ToString("D2");


                switch (Variables.g_tipoPerso)
                {
                    case 1: //Administrador
                        // The statement has two OR'ed groups. The first group holds this contact's
                        // rows whose token is not SVR and whose date is on or after the limit. The
                        // second group adds every row of the community whose publico is not 'V',
                        // with no date, token or contact condition.
                        sql = "select * from Cnd_IncidenciasDT where " 
                            + " ( token <> 'SVR' and idincidenciaidcont > 1 "
                            + " and idcont =" + idcont 
                            + " and idcondo =" + idcondo + 
                            " and strftime('%Y-%m-%d', Fecha) >= '" + s_anho + "-" + s_mes + "-" + s_dia + "' " 
                            + " ) or " 
                            + "(idincidenciaidCont > 1 and idcondo =" + idcondo + " and publico != 'V' )";

                        break;
                    case 2: // Consejo
                        sql = "select * from Cnd_IncidenciasDT where " 
                             + " ( token <> 'SVR' and idincidenciaidcont > 1 "
                             + " and idcont =" + idcont 
                             + " and idcondo =" + idcondo 
                            + " and strftime('%Y-%m-%d', Fecha) >= '" + s_anho + "-" + s_mes + "-" + s_dia + "' " 
                             + " ) or " 
                              + "(idincidenciaidCont > 1 and idcondo =" + idcondo + " and publico != 'V' )";

                        break;
                    case 3: //Inquilino
                        sql = "select * from Cnd_IncidenciasDT where " 
                            + " ( token <> 'SVR' and idincidenciaidcont > 1 " 
                            + " and idcont =" + idcont 
                            + " and idcondo =" + idcondo 
                            + " and strftime('%Y-%m-%d', Fecha) >= '" + s_anho + "-" + s_mes + "-" + s_dia + "' " 
                             + " ) or " 
                             + "(idincidenciaidCont > 1 and idcondo =" + idcondo + " and publico != 'V' )";
                        break;
                    case 8:
                        // For kind 8 there is only the date filter, with no token, contact or
                        // publico condition.
                        sql = "select * from Cnd_IncidenciasDT where " 
                            + " idincidenciaidcont > 1  "
                            + " and idcondo =" + idcondo + " " 
                            + " and strftime('%Y-%m-%d', Fecha) >= '" + s_anho + "-" + s_mes + "-" + s_dia + "' ";



                        break;

                }
            }


            return _sqlconnection.Query<Cnd_IncidenciasDT>(sql);
           
        }

     

        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDT_SinRegVacios(int idcont, int idcondo)
        {
           
            // This is the contact's rows without follow-up number 1, across all incidents,
            // unordered.
            return _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where idcont=? and idcondo=? and idincidenciaidcont > 1", new object[] { idcont, idcondo });
        }

        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDTSincro_IdCont(int idCont, DateTime fecha, int idcondo)
        {
            // The rows are selected by follow-up number above 1, contact and community, ordered by
            // follow-up number.
            return _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where idincidenciaidcont > 1 and idCont=? and idcondo= ? order by idincidenciaidCont", new object[] { idCont, idcondo });
        }

        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDT_IdContIdIncidencia(int gtipoUser, int idIncidencia, int idcondo, int idCont)
        {
            // The contact filter uses the idCont argument, and the rows form that contact's thread
            // for the incident in ascending follow-up order.
            var rows = _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where idincidenciaidcont > 0 and idincidencia=? and idcont=? and idcondo=? order by idincidenciaidCont", new object[] { idIncidencia, idCont, idcondo });
            return rows;
           
        }

        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDT_IdContIdIncidenciaElPrimero(int gtipoUser, int idIncidencia, int idcondo, int idCont)
        {
            // No contact filter is applied, so the first element is the incident's lowest
            // follow-up from any contact.
            var rows = _sqlconnection.Query<Cnd_IncidenciasDT>("select *  from Cnd_IncidenciasDT where idcondo=? and idincidenciaidcont > 0 and idincidencia=?" +
                " order by idincidenciaidCont ", new object[] { idcondo, idIncidencia , idCont});
            return rows;
       
        }

        public IEnumerable<Cnd_IncidenciasDT> TblGetCnd_IncidenciasDT_IdContIdIncidencia(int idCont, int idIncidencia, int idcondo)
        {
            // The idCont argument is matched against the IdRespon column, not against IdCont, so
            // this returns rows answered by that responder.
            var exa = _sqlconnection.Table<Cnd_IncidenciasDT>().Where(t => t.IdIncidenciaIdCont > 0 && t.IdIncidencia == idIncidencia && t.IdRespon == idCont && t.IdCondo == idcondo).ToList();
            return exa;
        }


        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDTGE1(int id, int idcondo)
        {

            // The filter uses only the community and a follow-up number above 1, so rows of every
            // incident in the community are returned.
            var getCnd_IncidenciasDT = _sqlconnection.Table<Cnd_IncidenciasDT>().Where(t => t.IdIncidenciaIdCont >1 && t.IdCondo == idcondo).ToList();

            return getCnd_IncidenciasDT.ToList();
        }



        public void DeleteCnd_IncidenciasDT(int id)
        {
            
            // sqlite-net deletes the row whose primary-key column equals id.
            _sqlconnection.Delete<Cnd_IncidenciasDT>(id);
         
        }
        public void AddCnd_IncidenciasDT(Cnd_IncidenciasDT student)
        {
            try
            {
          
                // The rethrow keeps the original stack trace, so an insert failure such as a
                // constraint violation reaches the caller unchanged.
                _sqlconnection.Insert(student);
            
            }
            catch (SQLiteException)
            {
                throw;
            }
        }
        public void UpdCnd_IncidenciasDT(Cnd_IncidenciasDT student)
        {
           
            // sqlite-net finds the row by the object's primary key and overwrites all its mapped
            // columns with the object's values.
            _sqlconnection.Update(student);
           
        }

        public void UpdCnd_LocalRemotoIncidenciasDT(int idincidencia, int idincidenciaidcont, int idcondo)
        {
            // The three values are bound in order: community, incident, follow-up number. No
            // contact filter is applied, so every row with that combination gets token R.
            _sqlconnection.Execute("update Cnd_IncidenciasDT set token='R' where idcondo=? and idincidencia=? and idincidenciaidcont=?", new object[] { idcondo, idincidencia, idincidenciaidcont });
        }

        public void BorrarDT()
        {
            // No WHERE clause is used, so the table is emptied for every community.
            _sqlconnection.Execute("delete from Cnd_IncidenciasDT");
        }

        public void ActualizaSincroDT(string isql)
        {
            // The statement text is executed exactly as given, so the caller is responsible for
            // its content and for any values embedded in it.
            _sqlconnection.Execute(isql);
        }

        public IEnumerable<EscalarIdCont> GetMax_IncidenciasDT(int idincidencia, int idcont, int idcondo, int gtipouser, int idrespon)
        {
            // The contact filter uses the idrespon argument. The statement yields at most one row:
            // for follow-ups 1, 3 and 4 it returns 4, and it returns an empty list when none
            // match.
            string isql = "select IdIncidenciaidCont  from Cnd_IncidenciasDT where idcondo=" 
                + idcondo + " and  idincidencia=" + idincidencia + "" +
                "  and idcont=" + idrespon 
                + " order by idIncidenciaidCont DESC Limit 1";

            var exa = _sqlconnection.Query<EscalarIdCont>(isql);

            return exa;

        }

        public IEnumerable<EscalarIdCont> GetMax_IncidenciasDTisql(string isql)
        {
            // The caller's SELECT must name a column that maps onto EscalarIdCont, because
            // sqlite-net fills properties by column name.
            var exa = _sqlconnection.Query<EscalarIdCont>(isql);
            return exa;

        }



        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDT_SoloxUsuario(int idcont, int idcondo)
        {
            // When Variables.g_tipouser is 6, the whole community is returned. Any other user type
            // sees only rows of its own contact.
            if (Variables.g_tipouser == 6)
            {
                return _sqlconnection.Table<Cnd_IncidenciasDT>().Where(t =>  t.IdCondo == idcondo).ToList();
            }
            else
            {
                return _sqlconnection.Table<Cnd_IncidenciasDT>().Where(t => t.IdCont == idcont && t.IdCondo == idcondo).ToList();
            }
          
         }

        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDT_TrxNoAdmin(int id, int idcont, int idcondo)
        {

            // The rows form the full thread of the incident from every contact, in ascending
            // follow-up order.
            var rows = _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where idincidenciaidcont > 0 and idincidencia=?" 
                        + " and idcondo= ? order by idincidenciaidCont", new object[] { id, idcondo });
           
            return rows.ToList();
        }

        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDT_Sin_Sincro(DateTime fecha, int id, int idcondo)
        {


            // The date is bound using the connection's DateTime storage setting. The rows kept are
            // those after fecha in which id appears either as the contact or as the responder,
            // oldest first.
            var rows = _sqlconnection.Query<Cnd_IncidenciasDT>("select * from Cnd_IncidenciasDT where idcondo=? and fecha > ?" 
                + " and (idcont=? or idrespon=?) order by fecha ", new object[] { idcondo, fecha ,id, id});
    
            return rows.ToList();
           
        }

        //obtiene la última pk de archivo
        public IEnumerable<EscalarDT> GetCantidadFilas(int idcondo)
        {
            // Returns the community's row with the highest Clave, as incident, follow-up number
            // and Clave. The list is empty when the community has no rows.
            var rows = _sqlconnection.Query<EscalarDT>("select idIncidencia, idIncidenciaIdCont,Clave from Cnd_IncidenciasDT where idcondo=? order by Clave DESC LIMIT 1", new object[] { idcondo });
            return rows.ToList();
           
        }

        public IEnumerable<Cnd_IncidenciasDT> GetMaxClaveDT(int idcondo)
        {
            // Only Clave is selected, so every other property of the returned Cnd_IncidenciasDT
            // keeps its default value.
            string isql = "select Clave from Cnd_IncidenciasDT where idcondo = " + idcondo + " order by Clave DESC LIMIT 1";

            return _sqlconnection.Query<Cnd_IncidenciasDT>(isql);
        }



        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDTBis(int id, int idcondo, int idcont)
        {
            string sql = "";
             
            // The community filter comes from Variables.g_condo, not from the idcondo argument.
            sql = "select * from cnd_incidenciasdt where estado <> 2 and idcont="+ idcont+" and idincidencia =" + id +
                    " and idcondo=" + Variables.g_condo;

          
            return _sqlconnection.Query<Cnd_IncidenciasDT>(sql);
        }

        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDTUltimoUP(int idcont, int idcondo, int ConIncidencia)
        {

            string sql = "";
            // A ConIncidencia of 0 covers every incident of the current community. Any other value
            // limits the query to Variables.g_idIncidencia. In both cases only rows with token UP
            // are returned.
            if (ConIncidencia == 0)
            {
                sql = "select * from cnd_incidenciasdt where (token='UP') and idincidenciaidcont > 1 and estado <> 2 and " +
                    " idcondo=" + Variables.g_condo + " Order by idincidencia DESC";
            }
            else
            {
                sql = "select * from cnd_incidenciasdt where (token='UP') and idincidenciaidcont > 1 and estado <> 2 and " +
                    " idcondo=" + Variables.g_condo + " and idincidencia=" + Variables.g_idIncidencia + " Order by idincidencia DESC";



            }

            return _sqlconnection.Query<Cnd_IncidenciasDT>(sql);
            

        }

    
        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDTSinSubir(int idcont, int idcondo, int ConIncidencia)
        {

            string sql = "";
            if (ConIncidencia == 0)
            {
                // This follows the same pattern as the UP query above, selecting token STAND.
                sql = "select * from cnd_incidenciasdt where (Token='STAND') and idincidenciaidcont > 1  and estado <> 2 and "+
                    "idcondo=" + Variables.g_condo + " Order by idincidencia DESC" ;
            }
            else
            {
                sql = "select * from cnd_incidenciasdt where (Token='STAND') and idincidenciaidcont > 1  and estado <> 2 and " +
                    "idcondo=" + Variables.g_condo +" and idincidencia =" + Variables.g_idIncidencia + " Order by idincidencia DESC";

               
            }

            return _sqlconnection.Query<Cnd_IncidenciasDT>(sql);

        }
        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDTSinBajarAMovil(int idcont, int idcondo, int ConIncidencia)
        {

            string sql = "";
            if (ConIncidencia == 0)
            {
                // Both UP and DOWNSINCRO tokens are matched. When limited to one incident, the
                // rows are also restricted to contact idcont, which the all-incidents form does
                // not do.
                sql = "select * from cnd_incidenciasdt where (token='DOWNSINCRO' or token='UP') and idincidenciaidcont > 1 and " +
                    "  estado <> 2 and " +
                    "idcondo=" + Variables.g_condo + " Order by idincidencia DESC";
            }
            else
            {
                sql = "select * from cnd_incidenciasdt where (token='DOWNSINCRO' or token='UP') and idincidenciaidcont > 1 and " +
                    "idincidencia=" + Variables.g_idIncidencia + " and  estado <> 2 and " +
                    "idcondo=" + Variables.g_condo + " and idcont=" + idcont+ "  Order by idincidencia DESC";


            }

            return _sqlconnection.Query<Cnd_IncidenciasDT>(sql);

        }

        public IEnumerable<Cnd_IncidenciasDT> GetCnd_IncidenciasDTUltimos(int idcont, int idcondo, int ConIncidencia)
        {

            string sql = "";
            // Incident and community both come from the globals, and the rows of contact idcont
            // are returned in ascending incident order.
            sql = "select * from cnd_incidenciasdt where  idincidenciaidcont > 1 and " +
           "idincidencia=" + Variables.g_idIncidencia + " and  estado <> 2 and " +
           "idcondo=" + Variables.g_condo + " and idcont=" + idcont + "  Order by idincidencia ";
          

            return _sqlconnection.Query<Cnd_IncidenciasDT>(sql);

        }

    }



}
