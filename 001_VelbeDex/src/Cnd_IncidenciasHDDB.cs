/*
 * Runs the reads, writes and deletes for the Cnd_IncidenciasHD table on one SQLite connection to
 * the database at Variables.g_pathMaster. A few queries also join or read Cnd_IncidenciasDT, and
 * one updates the temporal table. Several filters come from static state in Variables rather than
 * from arguments: g_tipoPerso, g_tipouser, g_condo, r_transacciones, g_publico and g_test2 to
 * g_test6. Callers must set those before calling. Reads use either the ORM's LINQ table queries or
 * raw SQL mapped onto Cnd_IncidenciasHD, Cnd_IncidenciasHDView or EscalarHD, and the counting and
 * cleanup methods fall back or return empty results when a query throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using System.Linq.Expressions;

namespace VelbeDex
{
    public class Cnd_IncidenciasHDDB
    {
        /// <summary>
        /// The only connection of the instance, opened in the constructor and shared by every
        /// method; once Cerrrar_Conexion closes it, nothing in this class reopens it.
        /// </summary>
        SQLiteConnection _sqlconnection;
        public Cnd_IncidenciasHDDB()
        {
            // The second argument is sqlite-net's storeDateTimeAsTicks flag, which controls how
            // DateTime properties of mapped classes are stored.
            _sqlconnection = new SQLiteConnection(Variables.g_pathMaster, true);
        }

        public void Cerrrar_Conexion()
        {
            _sqlconnection.Close();
        }

        /// <summary>
        /// Returns the first row matching both incidence id and condo, or null when none matches.
        /// </summary>
        public Cnd_IncidenciasHD GetCnd_IncidenciasHD(int id, int idcondo)
        {
            // this is a LINQ expression, not SQL
            return _sqlconnection.Table<Cnd_IncidenciasHD>().FirstOrDefault(t => t.IdIncidencia == id && t.IdCondo == idcondo);
            
        }

        /// <summary>
        /// anho equal to 1 means no date filter; any other anho adds a lower date bound built from
        /// anho, mes and dia. Only g_tipoPerso values 1, 2, 3 and 8 build a query.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasHD> GetCnd_IncidenciasHDxUser(int idcont, int idcondo,int anho,int mes,int dia)
        {

            string isql = "";

            if (anho == 1)
            {
                switch (Variables.g_tipoPerso)
                {
                    case 1:
                        isql = "select * from Cnd_IncidenciasHD where cndclave > 0  and idcont =" + idcont.ToString() + " and idcondo =" + idcondo.ToString();
                        break;
                    case 2:
                        isql = "select * from Cnd_IncidenciasHD where cndclave > 0  and idcont =" + idcont.ToString() + " and idcondo =" + idcondo.ToString();
                        break;
                    case 3:
                        isql = "select * from Cnd_IncidenciasHD where cndclave > 0  and idcont =" + idcont.ToString() + " and idcondo =" + idcondo.ToString();
                        break;
                    case 8:
                        // Type 8 drops the idcont filter, so every row of the condo with cndclave
                        // above zero is returned.
                        isql = "select * from Cnd_IncidenciasHD where cndclave > 0   and idcondo =" + idcondo.ToString();
                        break;
                }
            }
            else
            {
                // Padding keeps the text comparison in step with date order: mes 3 and dia 5
                // become 03 and 05, while an unpadded month 3 would sort after month 12 because
                // the character 3 is greater than 1.
                string sanho = anho.ToString("D4");
                string smes = mes.ToString("D2");
                string sdia = dia.ToString("D2");
                switch (Variables.g_tipoPerso)
                {
                    case 1:
                        // The date is compared as one 'yyyy-mm-dd' text. AND
                        // binds tighter than OR, so any row of the condo with publico other than
                        // 'V' is returned whatever its cndclave, idcont or date.
                        isql = "select * from Cnd_IncidenciasHD where cndclave > 0  and idcont =" + idcont.ToString() + " and idcondo =" + idcondo.ToString() + " and strftime('%Y-%m-%d', Fecha) >= '" + sanho + "-" + smes + "-" + sdia + "' or (idCondo = " + idcondo.ToString() + " and publico <> 'V')";
                        break;
                    case 2:
                        isql = "select * from Cnd_IncidenciasHD where cndclave > 0  and idcont =" + idcont.ToString() + " and idcondo =" + idcondo.ToString() + " and strftime('%Y-%m-%d', Fecha) >= '" + sanho + "-" + smes + "-" + sdia + "' or (idCondo = " + idcondo.ToString() + " and publico <> 'V')";
                        break;
                    case 3:
                        isql = "select * from Cnd_IncidenciasHD where cndclave > 0  and idcont =" + idcont.ToString() + " and idcondo =" + idcondo.ToString() + " and strftime('%Y-%m-%d', Fecha) >= '" + sanho + "-" + smes + "-" + sdia + "' or (idCondo = " + idcondo.ToString() + " and publico <> 'V')";
                        break;
                    case 8:
                        // Type 8 has no OR branch, so only rows passing the date filter are
                        // returned.
                        isql = "select * from Cnd_IncidenciasHD where cndclave > 0  and idcondo =" + idcondo.ToString() + " and strftime('%Y-%m-%d', Fecha) >= '" + sanho + "-" + smes + "-" + sdia + "'";
                        break;
                }
            }
            // Columns of the result are mapped onto Cnd_IncidenciasHD properties by name.
            return _sqlconnection.Query<Cnd_IncidenciasHD>(isql);
        }

        public void BorrarHD()
        {
            // No WHERE clause, so rows of every condo are removed.
            _sqlconnection.Execute("delete from Cnd_IncidenciasHD");
        }

        public void UpdateTemporal()
        {
            // Sets CantidadDiasNotificaciones to 7 on every row of the temporal table.
            _sqlconnection.Execute("update temporal set CantidadDiasNotificaciones=7");
        }

        public void ActualizaSincroHD(string isql)
        {
            // Runs the caller's SQL text exactly as given, with no parameters bound.
            _sqlconnection.Execute(isql);
        }
        public void DeleteCnd_IncidenciasHD(int id)
        {
            // Deletes the row whose primary key, as declared on Cnd_IncidenciasHD, equals id.
            _sqlconnection.Delete<Cnd_IncidenciasHD>(id);
        }

        /// <summary>
        /// A SQLiteException, such as a constraint failure, is caught and not rethrown, so the
        /// method returns normally and the caller is not told the insert failed. Other exception
        /// types still propagate.
        /// </summary>
        public void AddCnd_IncidenciasHD(Cnd_IncidenciasHD student)
        {

            // create
            try
            {
                _sqlconnection.Insert(student);
            } catch (SQLiteException e)
            {
                var msg = e.Message;
                var inner = e.InnerException;
                var source = e.Source;
                var help = e.HelpLink;
            }
        }

        /// <summary>
        /// Update matches the row by the primary key of Cnd_IncidenciasHD. A SQLiteException is
        /// caught and not rethrown, as in the insert.
        /// </summary>
        public void UpdCnd_IncidenciasHD(Cnd_IncidenciasHD student)
        {
            try
            {
                _sqlconnection.Update(student);
            } catch (SQLiteException e)
            {
                var msg = e.Message;
                var inner = e.InnerException;
                var source = e.Source;
                var help = e.HelpLink;
            }
        }

        /// <summary>
        /// With idcont 0 it returns the header of the condo with the highest idIncidencia.
        /// Otherwise it reads Cnd_IncidenciasDT for that incidence, contributor and condo and
        /// returns the row with the highest idIncidenciaidCont. LIMIT 1 caps the result at one row,
        /// and it is empty when nothing matches.
        /// </summary>
        public IEnumerable<EscalarHD> GetMax_IncidenciasHD(int idincidencia,int idcont, int idcondo)
        {
            string isql = "";
            if (idcont == 0)
            {
                isql = "select idIncidencia, idIncidenciaIdCont from Cnd_IncidenciasHD where idcondo=? order by idIncidencia DESC LIMIT 1";
                return _sqlconnection.Query<EscalarHD>(isql, idcondo);
            }
            else
                isql = "select idIncidencia,idIncidenciaidCont  from Cnd_IncidenciasDT where idincidencia=? and idcont=? and idcondo=? order by idIncidenciaidCont DESC Limit 1";
            
            // The arguments bind to the ? marks by position, so their order (idincidencia, idcont,
            // idcondo) must follow the order in the SQL.
            return _sqlconnection.Query<EscalarHD>(isql, idincidencia, idcont, idcondo);
        }

        /// <summary>
        /// Returns at most one row: the contributor's highest idIncidencia within the condo.
        /// </summary>
        public IEnumerable<EscalarHD> GetMax_IncidenciasHDxUsuario(int idincidencia, int idcont, int idcondo)
        {
            return _sqlconnection.Query<EscalarHD>("select idIncidencia, idIncidenciaIdCont from Cnd_IncidenciasHD where idcont=? and idcondo=? order by idIncidencia DESC LIMIT 1", idcont, idcondo);
        }

        /// <summary>
        /// All four keys must match; returns null when no row does.
        /// </summary>
        public Cnd_IncidenciasHD GetEstado(int idincidencia, int idcont, int idcondo,int idincidenciaidcont)
        {
            return _sqlconnection.Table<Cnd_IncidenciasHD>().FirstOrDefault(t => t.IdIncidencia == idincidencia && t.IdCont == idcont && t.IdCondo == idcondo && t.IdIncidenciaIdCont == idincidenciaidcont);
        }

        /// <summary>
        /// Returns the first row matching incidence, contributor and condo, or null.
        /// </summary>
        public Cnd_IncidenciasHD GetCnd_IncidenciasHDxUsuario(int idincidencia, int idcont, int idcondo, int gtipoUser)
        {
            if (idcont == 6)
                return _sqlconnection.Table<Cnd_IncidenciasHD>().FirstOrDefault(t => t.IdIncidencia == idincidencia && t.IdCondo == idcondo && t.IdCont == idcont);
            else
                return _sqlconnection.Table<Cnd_IncidenciasHD>().FirstOrDefault(t => t.IdIncidencia == idincidencia && t.IdCont == idcont && t.IdCondo == idcondo);
        }

        /// <summary>
        /// Returns at most one row, the one with the highest cndClave of the condo, rather than a
        /// count.
        /// </summary>
        public IEnumerable<EscalarHD> GetCantidadFilas(int idcondo)
        {
            string isql = "";
            isql = "select idIncidencia, idIncidenciaIdCont,cndClave from Cnd_IncidenciasHD where idcondo=? order by cndClave DESC LIMIT 1";
            return _sqlconnection.Query<EscalarHD>(isql, idcondo);
        }

        /// <summary>
        /// With g_tipouser 6 every row of the condo is returned; otherwise it returns the
        /// contributor's own rows plus any IdTipo 200 row of the condo. ToList runs the query
        /// before returning.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasHD> GetCnd_IncidenciasHD_SoloxUsuario(int idcont, int idcondo)
        {
            if (Variables.g_tipouser == 6)
                return _sqlconnection.Table<Cnd_IncidenciasHD>().Where(t => t.IdCondo == idcondo).ToList();
            else
                return _sqlconnection.Table<Cnd_IncidenciasHD>().Where(t => (t.IdCont == idcont && t.IdCondo == idcondo) || (t.IdTipo == 200 && t.IdCondo == idcondo)).ToList();
        }

        /// <summary>
        /// Applies the same visibility filter as GetCnd_IncidenciasHD_SoloxUsuario.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasHD> GetCnd_IncidenciasHD_SoloxUsuarioCabeceras(int idcont, int idcondo)
        {
            if (Variables.g_tipouser == 6)
                return _sqlconnection.Table<Cnd_IncidenciasHD>().Where(t => t.IdCondo == idcondo).ToList();
            else
            return _sqlconnection.Table<Cnd_IncidenciasHD>().Where(t => (t.IdCont == idcont && t.IdCondo == idcondo) || (t.IdTipo == 200 && t.IdCondo == idcondo)).ToList();
        }

        /// <summary>
        /// Every row of the condo, sorted ascending by IdTipo.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasHD> GetCnd_IncidenciasHDxTipo(int idcondo)
        {
            return _sqlconnection.Table<Cnd_IncidenciasHD>().Where(t => t.IdCondo == idcondo).OrderBy(t => t.IdTipo).ToList();
        }

        public IEnumerable<Cnd_IncidenciasHD> GetCnd_IncidenciasHD(int idcondo)
        {
            return _sqlconnection.Table<Cnd_IncidenciasHD>().Where(t => t.IdCondo == idcondo).ToList();
        }

        /// <summary>
        /// Keeps only the contributor's rows whose idtipo is below Variables.r_transacciones,
        /// newest fecha first; fecha ordering follows its stored text.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasHDView> GetCnd_IncidenciasHD_SoloxUsuarioCabecerasEstado(int idcont, int idcondo)
        {
            string isql = "";

            isql = "Select * from Cnd_IncidenciasHD  where idcondo=" + idcondo.ToString() + " and idtipo <" + Variables.r_transacciones.ToString() + " and idcont =" + idcont.ToString() + "  order by fecha desc";

            return _sqlconnection.Query<Cnd_IncidenciasHDView>(isql);
        }

        /// <summary>
        /// Rows of the condo with idtipo below r_transacciones. There is no ORDER BY, so the row
        /// order is whatever SQLite yields.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasHDView> GetCnd_IncidenciasHD_OtrasIncs(int idcont, int idcondo)
        {
            string isql = "";
            // This leaves out the rows of the idcont argument.
            isql = "select * from Cnd_IncidenciasHD where idcondo=" + idcondo.ToString() + " and idcont !=" + idcont.ToString() + " and idtipo <" + Variables.r_transacciones.ToString();
            return _sqlconnection.Query<Cnd_IncidenciasHDView>(isql);
        }

        /// <summary>
        /// Pairs each header with its latest detail, the DT row with the highest idincidenciaidcont
        /// for the same condo, contributor and incidence. It keeps the pair only if that detail's
        /// idtipo equals r_transacciones and its idcont is the given one, and adds the detail's
        /// idrespon1 to the header columns. The inner join drops headers that have no detail.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasHDView> GetCnd_IncidenciasHD_SoloxUsuarioCabecerasEstadoTrxMis(int idcont, int idcondo)
        {
            string isql = "";
            isql = "Select t2.*,t1.idrespon1  ";
            isql += " from Cnd_IncidenciasDT as t1";
            isql += "  inner join Cnd_IncidenciasHD as t2";
            isql += "  on   t2.idcondo = t1.idcondo ";
            isql += "  and  t2.idcont = t1.idcont";
            isql += "  and  t2.idincidencia = t1.idincidencia";
            isql += "  and t1.idincidenciaidcont =";
            // The correlated subquery reuses the alias t1 for its own table, so inside it t1 is
            // the subquery's row while t2 still refers to the outer header.
            isql += "(select max(idincidenciaidcont)";
            isql += "   from Cnd_incidenciasDT as t1";
            isql += " where  t2.idcondo = t1.idcondo ";
            isql += "  and  t2.idcont = t1.idcont";
            isql += "  and  t2.idincidencia = t1.idincidencia)";
            isql += " where t2.idcondo=?  and t1.idtipo=? and t1.idcont=?";
            return _sqlconnection.Query<Cnd_IncidenciasHDView>(isql, idcondo, Variables.r_transacciones, idcont);
        }

        /// <summary>
        /// Same join and latest-detail rule as the Mis variant, but it keeps details whose idcont
        /// differs from the given one.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasHDView> GetCnd_IncidenciasHD_SoloxUsuarioCabecerasEstadoTrxOtras(int idcont, int idcondo)
        {
            string isql = "";
            isql = "Select t2.*,t1.idrespon1  ";
            isql += " from Cnd_IncidenciasDT as t1";
            isql += "  inner join Cnd_IncidenciasHD as t2";
            isql += "  on   t2.idcondo = t1.idcondo ";
            isql += "  and  t2.idcont = t1.idcont";
            isql += "  and  t2.idincidencia = t1.idincidencia";
            isql += "  and t1.idincidenciaidcont =";
            isql += "(select max(idincidenciaidcont)";
            isql += "   from Cnd_incidenciasDT as t1";
            isql += " where  t2.idcondo = t1.idcondo ";
            isql += "  and  t2.idcont = t1.idcont";
            isql += "  and  t2.idincidencia = t1.idincidencia)";
            isql += " where t2.idcondo=?  and t1.idtipo=? and t1.idcont !=?";
            return _sqlconnection.Query<Cnd_IncidenciasHDView>(isql, idcondo, Variables.r_transacciones, idcont);
        }

        /// <summary>
        /// Every row of every condo, with no filter or ordering.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasHD> Todos()
        {
            string isql = "";
            isql = "select * from cnd_incidenciashd";
            return _sqlconnection.Query<Cnd_IncidenciasHD>(isql);
        }

        /// <summary>
        /// Counts all rows. The result of Query&lt;dynamic&gt; is read as a dictionary with key
        /// Total, then as a Total property, then as its first property, and the LINQ Count is the
        /// last resort. Any exception along the way also falls back to the LINQ Count.
        /// </summary>
        public int ContarTodosLosRegistros()
        {
            try
            {
                string isql = "SELECT COUNT(*) as Total FROM Cnd_IncidenciasHD";
                // When the query yields no row, resultado is null and the method returns 0.
                var resultado = _sqlconnection.Query<dynamic>(isql).FirstOrDefault();
                int cantidad = 0;
                if (resultado != null)
                {
                    try
                    {
                        // The dictionary shape is tried first because a dictionary result carries
                        // the alias Total as a key, not as a property.
                        if (resultado is System.Collections.IDictionary dict && dict.Contains("Total"))
                        {
                            cantidad = Convert.ToInt32(dict["Total"]);
                        }
                        else if (resultado.GetType().GetProperty("Total") != null)
                        {
                            cantidad = Convert.ToInt32(resultado.GetType().GetProperty("Total").GetValue(resultado));
                        }
                        else if (resultado.GetType().GetProperties().Length > 0)
                        {
                            var valor = resultado.GetType().GetProperties()[0].GetValue(resultado);
                            cantidad = Convert.ToInt32(valor);
                        }
                        else
                        {
                            cantidad = _sqlconnection.Table<Cnd_IncidenciasHD>().Count();
                        }
                    }
                    catch
                    {
                        cantidad = _sqlconnection.Table<Cnd_IncidenciasHD>().Count();
                    }
                }
                return cantidad;
            }
            catch (Exception ex)
            {
                try
                {
                    return _sqlconnection.Table<Cnd_IncidenciasHD>().Count();
                }
                catch
                {
                    // 0 is returned both for an empty table and when every attempt failed, so
                    // callers cannot tell the two apart.
                    return 0;
                }
            }
        }

        /// <summary>
        /// Tries the LINQ count first; on an exception it runs raw SQL and reads the first property
        /// of the result, returning 0 if that also fails.
        /// </summary>
        public int ContarRegistrosPorCondo(int idcondo)
        {
            try
            {
                return _sqlconnection.Table<Cnd_IncidenciasHD>()
                    .Where(x => x.IdCondo == idcondo)
                    .Count();
            }
            catch (Exception ex)
            {
                try
                {
                    string isql = $"SELECT COUNT(*) FROM Cnd_IncidenciasHD WHERE IdCondo = {idcondo}";
                    var resultado = _sqlconnection.Query<dynamic>(isql).FirstOrDefault();
                    int cantidad = 0;
                    if (resultado != null)
                    {
                        var propiedades = resultado.GetType().GetProperties();
                        if (propiedades.Length > 0)
                        {
                            var valor = propiedades[0].GetValue(resultado);
                            cantidad = Convert.ToInt32(valor);
                        }
                    }
                    return cantidad;
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Highest cndClave first; any exception yields an empty list instead of propagating.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasHD> ObtenerTodosLosRegistros()
        {
            try
            {
                string sql = "SELECT * FROM Cnd_IncidenciasHD ORDER BY cndClave DESC";
                var lista = _sqlconnection.Query<Cnd_IncidenciasHD>(sql).ToList();
                return lista;
            }
            catch (Exception ex)
            {
                return new List<Cnd_IncidenciasHD>();
            }
        }

        /// <summary>
        /// Keeps the maxRegistros rows of the condo with the highest cndClave and deletes the rest.
        /// For keys 10, 9, 8, 7, 6 and maxRegistros 3, it deletes 7 and 6. A maxRegistros of zero
        /// or less deletes nothing, and errors are caught and dropped.
        /// </summary>
        public void EliminarNotificacionesAntiguasPorCondo(int idcondo, int maxRegistros)
        {
            try
            {
                if (maxRegistros <= 0)
                    return;

                string sql = $"SELECT cndClave FROM Cnd_IncidenciasHD WHERE IdCondo = {idcondo} ORDER BY cndClave DESC";
                // Only cndClave is selected, so the other properties of the mapped objects stay at
                // their defaults; just the keys are used.
                var todosLosRegistros = _sqlconnection.Query<Cnd_IncidenciasHD>(sql).ToList();
                var clavesIds = todosLosRegistros.Select(r => r.cndClave).ToList();

                if (clavesIds.Count <= maxRegistros)
                {
                    return;
                }

                // Skip leaves the oldest keys only because the query sorted cndClave descending;
                // changing that order would delete the newest rows instead.
                var idsAEliminar = clavesIds.Skip(maxRegistros).ToList();
                // The keys are joined into one comma list, so the IN clause grows with the number
                // of rows removed.
                string idsAEliminarStr = string.Join(",", idsAEliminar);

                string sqlDelete = "DELETE FROM Cnd_IncidenciasHD WHERE cndClave IN (" + idsAEliminarStr + ")";
                _sqlconnection.Execute(sqlDelete);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// SQL returns the condo's rows by cndClave descending. They are then re-sorted in memory
        /// by parsed Fecha descending, with ties broken by cndClave descending. If that re-sort
        /// throws, the SQL order is kept, and any failure of the query itself returns an empty
        /// list.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasHD> GetTodasLasNotificacionesPorCondo(int idcondo)
        {
            try
            {
                string sql = $"SELECT * FROM Cnd_IncidenciasHD WHERE IdCondo = {idcondo} ORDER BY cndClave DESC";
                var lista = _sqlconnection.Query<Cnd_IncidenciasHD>(sql).ToList();
                
                try
                {
                    lista = lista
                        .OrderByDescending(x => 
                        {
                            DateTime fechaParsed;
                            // An empty or unparsable Fecha sorts as DateTime.MinValue, which
                            // places such rows last. TryParse reads the text with the current
                            // culture.
                            return !string.IsNullOrEmpty(x.Fecha) && DateTime.TryParse(x.Fecha, out fechaParsed) 
                                ? fechaParsed 
                                : DateTime.MinValue;
                        })
                        .ThenByDescending(x => x.cndClave)
                        .ToList();
                }
                catch
                {
                }
                
                return lista;
            }
            catch (Exception ex)
            {
                return new List<Cnd_IncidenciasHD>();
            }
        }

        /// <summary>
        /// Within idcondo, this keeps the lowest rowid of each (idcondo, idcont, idincidencia,
        /// idincidenciaidcont) group and deletes the other copies. Rows of other condos are not
        /// touched.
        /// </summary>
        public void BorrarFilasDuplicadasHD(int idcondo)
        {
            string isql = "delete from cnd_IncidenciasHD where idcondo=" + idcondo.ToString() + " and rowid not in (select min(rowid) from cnd_IncidenciasHD where idcondo="
                + idcondo.ToString() + " group by idcondo, idcont, idincidencia, idincidenciaidcont)";
            _sqlconnection.Execute(isql);
        }

        /// <summary>
        /// Runs caller-built SQL on the shared connection, with no parameters.
        /// </summary>
        public void Ejecutar(string isql)
        {
            _sqlconnection.Execute(isql);
        }

        /// <summary>
        /// Sets estado to 1 only on the row whose idincidenciaidcont is 1. The arguments bind in
        /// the order condo, incidence, contributor, matching the ? marks.
        /// </summary>
        public void UpdCnd_HDEstado(int idincidencia, int idcont, int idcondo)
        {
            _sqlconnection.Execute("update Cnd_IncidenciasHD set estado=1 where idcondo=? and idincidencia=? and idincidenciaidcont=1 and idcont=?", idcondo, idincidencia, idcont);
        }

        /// <summary>
        /// Rows of the contributor with Token STAND, newest idincidencia first; the condo filter is
        /// taken from Variables.g_condo, not from idcondo.
        /// </summary>
        public IEnumerable<Cnd_IncidenciasHD> GetCnd_IncidenciasHDSinSubir(int idcont, int idcondo)
        {
            string isql = "";
            isql = "select * from cnd_incidenciashd where (Token='STAND') and idcont =" + idcont.ToString() + " and idcondo=" + Variables.g_condo.ToString() + " Order by idincidencia DESC";
            return _sqlconnection.Query<Cnd_IncidenciasHD>(isql);
        }

        public IEnumerable<Cnd_IncidenciasHD> GetCnd_IncidenciasHDSinBajarAMovil(int idcont, int idcondo)
        {
            string isql = "";
            // The estado test also excludes rows whose estado is NULL, because comparisons with
            // NULL are never true in SQL. Rows of any contributor in the g_condo condo qualify.
            isql = "select * from cnd_incidenciashd  where (token='DOWNSINCRO' or Token='UP' or Token='UPSINCRO') and (estado != 2 and estado != 0)  and idcondo=" + Variables.g_condo.ToString() + " Order by idincidencia DESC";
            return _sqlconnection.Query<Cnd_IncidenciasHD>(isql);
        }

        public IEnumerable<Cnd_IncidenciasHD> GetCnd_IncidenciasHDUltimoUP(int idcont, int idcondo)
        {
            string isql = "";
            // Like the query for rows not yet downloaded, but restricted to idcont and to tokens
            // UP and UPSINCRO.
            isql = "select * from cnd_incidenciashd where (token='UP' or token='UPSINCRO') and (estado != 2 and estado != 0) and idcont =" + idcont.ToString() + " and  idcondo=" + Variables.g_condo.ToString() + " Order by idincidencia DESC";
            return _sqlconnection.Query<Cnd_IncidenciasHD>(isql);
        }

        public IEnumerable<Cnd_IncidenciasHD> GetCnd_IncidenciasHDBis(int id, int idcondo, int idcont)
        {
            string isql = "";
            // Can return several rows, one for each idincidenciaidcont of that incidence; the
            // condo again comes from Variables.g_condo.
            isql = "select * from cnd_incidenciashd where  idcont=" + idcont.ToString() + " and idincidencia =" + id.ToString() + " and idcondo=" + Variables.g_condo.ToString();
            return _sqlconnection.Query<Cnd_IncidenciasHD>(isql);
        }

        public Cnd_IncidenciasHD GetCnd_CabeceraHD(int id, int idcondo, int idcont)
        {
            // Same keys as GetCnd_IncidenciasHDBis but with the condo argument, returning the
            // first match or null.
            return _sqlconnection.Table<Cnd_IncidenciasHD>().FirstOrDefault(t => t.IdIncidencia == id && t.IdCondo == idcondo && t.IdCont == idcont);
        }

        /// <summary>
        /// Builds the SET clause and its argument list together, so each ? mark and its value must
        /// be appended in the same step or the values would shift onto the wrong columns. fecha
        /// becomes SQLite's datetime('now'), which is UTC, and fechafin is stored as
        /// DateTime.ToString text in the current culture. titulo must not be null, since its Length
        /// is read.
        /// </summary>
        public void UpdCnd_HDCabecera(int idincidencia, int idcont, int idcondo, string titulo, DateTime fechafin)
        {
            string isql;
            string tsql;
            string gsql;
            List<object> args = new List<object>();
            isql = " update Cnd_IncidenciasHD set fecha= datetime('now') ";
            isql += ", fechafin=?";
            args.Add(fechafin.ToString());
            // An empty titulo leaves the stored title unchanged.
            if (titulo.Length > 0)
            {
                tsql = ", titulo=?";
                isql += tsql;
                args.Add(titulo);
            }
            isql += ", publico=?";
            args.Add($"{Variables.g_publico}");
            
            // Each image column is written only when its Variables array is non-null, as Base64
            // text; a null array keeps the stored value.
            if (Variables.g_test2 != null)
            {
                isql = isql + ", imagen2 =?";
                args.Add(Convert.ToBase64String(Variables.g_test2));
            }
            if (Variables.g_test3 != null)
            {
                isql = isql + ", imagen3 =?";
                args.Add(Convert.ToBase64String(Variables.g_test3));
            } 
            if (Variables.g_test4 != null)
            {
                isql = isql + ", imagen4 =?";
                args.Add(Convert.ToBase64String(Variables.g_test4));
            }
            if (Variables.g_test5 != null)
            {
                isql = isql + ", imagen5 =?";
                args.Add(Convert.ToBase64String(Variables.g_test5));
            }
            if (Variables.g_test6 != null)
            {
                isql = isql + ", imagen6 =?";
                args.Add(Convert.ToBase64String(Variables.g_test6));
            }

            // The WHERE clause matches condo, incidence and contributor, so every detail-numbered
            // row of that header is updated, whatever its idincidenciaidcont.
            gsql = " where idcondo =" + idcondo.ToString() + " and idincidencia = "
                + idincidencia.ToString() + " and idcont =" + idcont.ToString();
            isql += gsql;

            // The argument count always equals the ? count, from 2 (fechafin and publico) up to 8.
            // With a non-empty titulo and only g_test2 set, the arguments are fechafin, titulo,
            // publico and imagen2.
            _sqlconnection.Execute(isql, args.ToArray());

        }


    }

}
