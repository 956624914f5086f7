/*
 * Provides data access over the master SQLite database for the cnd_parqueo movement table and the
 * Extra_aula table. Each method runs one query or statement on the connection that the instance
 * opens. Movements are selected by their movto code or by the sync markers stored in token. The
 * highest Clave for a movement type is read through MaxClaveDT. Several methods execute
 * caller-built SQL unchanged, so the caller is responsible for the columns and conditions.
 */
namespace VelbeDex;
using System;
using SQLite;
using System.Collections.Generic;
using VelbeDex.Datos.Tablas;

public class trx_CndParqueo
{
	SQLiteConnection _sqlconnection;

	public trx_CndParqueo()
	{
	_sqlconnection    = new SQLiteConnection (Variables.g_pathMaster,true);
	}

      
    /// <summary>
    /// In each group sharing idcondo, alm_registro, agd_codigo, agd_docente and nro_consulta, only
    /// the row with the lowest rowid survives. For example, if rowids 4 and 9 hold equal values, 9
    /// is deleted and 4 stays.
    /// </summary>
    public void BorrarFilasDuplicadasExtraAuls(int idcondo)
    {
        // Eliminar registros duplicados basados en idcondo, alm_regstro, agd_codigo, agd_docente, nro_consulta
        string sql = "delete from Extra_aula where idcondo=" + idcondo.ToString() + " and rowid not in (select min(rowid) from Extra_aula where idcondo=" + idcondo.ToString() + " group by idcondo, alm_registro, agd_codigo, agd_docente,  nro_consulta)";
        _sqlconnection.Execute(sql);
    }

    public IEnumerable<Datos.Tablas.Extra_aula> GetCantidadConsultas(int idcondo)
    {
        // Sorting nro_consulta in descending order puts the highest consultation number first.
        return _sqlconnection.Query<Datos.Tablas.Extra_aula>("select * from extra_aula where idcondo=? order by nro_consulta desc", idcondo);
    }
    public IEnumerable<Datos.Tablas.Extra_aula> Traer_MisConsultas(string isql)
    {

        var query =_sqlconnection.Query<Datos.Tablas.Extra_aula>(isql);
        return query;
    }
    public IEnumerable<Datos.Tablas.Cnd_Parqueo> Todos()
    {
        string isql;
        // Only movements whose movto code is JA are returned.
        isql="select * from cnd_parqueo where movto='JA'";
     	var query =_sqlconnection.Query<Datos.Tablas.Cnd_Parqueo>(isql);
        return query;



    }
    public IEnumerable<Datos.Tablas.Cnd_Parqueo> TodosLosMovtos()
    {
        string isql;
        // All movements are returned regardless of code, sorted by date and then by plate.
        isql="select * from cnd_parqueo order by fecha, placa";
     	var query =_sqlconnection.Query<Datos.Tablas.Cnd_Parqueo>(isql);
        return query;



    }
    public IEnumerable<Datos.Tablas.Cnd_Parqueo> Movtos(string tipo)
    {
        string isql;
        isql="select * from cnd_parqueo where movto=?";
        var query =_sqlconnection.Query<Datos.Tablas.Cnd_Parqueo>(isql, tipo);
        return query;

    }

     public IEnumerable<Datos.Tablas.Extra_aula> Traer_MiUltimaConsulta(string isql)
    {
        var query =_sqlconnection.Query<Datos.Tablas.Extra_aula>(isql);
        return query;
    }

    public IEnumerable<Datos.Tablas.Extra_aula> Traer_Consulta(string isql)
    {
        var query =_sqlconnection.Query<Datos.Tablas.Extra_aula>(isql);
        return query;
    }

    public IEnumerable<Datos.Tablas.Extra_aula> Traer_MisPendientesDeSubir(string isql)
    {
        var query =_sqlconnection.Query<Datos.Tablas.Extra_aula>(isql);
        return query;
    }

    public IEnumerable<MaxClaveDT> GetCantidadIngreso(int idcondo)
    {
        // Returns the highest Clave among IN movements in a one-element sequence, or an empty
        // sequence when there are none.
        return _sqlconnection.Query<MaxClaveDT>("select Clave from cnd_parqueo where movto='IN' order by Clave DESC LIMIT 1",idcondo);
    }

    public IEnumerable<MaxClaveDT> MovtosPorTipo(string mov)
    {
        // Works like GetCantidadIngreso, but the movement code is bound from mov.
        return _sqlconnection.Query<MaxClaveDT>("select Clave from cnd_parqueo where movto=? order by Clave DESC LIMIT 1", mov);
    }

    

    public void Add_Registro(Datos.Tablas.Cnd_Parqueo student)
    {
        try
        {
            // Insert picks the table from the object's type. The catch rethrows the original
            // exception, so any insert failure reaches the caller.
            _sqlconnection.Insert (student);
        }
        catch(Exception)
        {
            throw;
        }
    }

    public void Ejecutar(string isql)
    {
        // Runs any non-query statement and discards the affected-row count.
        _sqlconnection.Execute (isql);  
    }
    public IEnumerable<Datos.Tablas.Cnd_Parqueo> GetCnd_MovtosinBajarAMovil(int idcont,int idcondo)
    {
        string str="";        
            // SQLite column names are case-insensitive, so token and Token refer to the same
            // column. Rows marked DOWNSINCRO, UP or UPSINCRO are returned.
            str= "select * from Cnd_Parqueo where (token='DOWNSINCRO' or Token='UP' or Token='UPSINCRO')  "; 
        var query =_sqlconnection.Query<Datos.Tablas.Cnd_Parqueo>(str);
        return query;
    }

    public IEnumerable<Datos.Tablas.Cnd_Parqueo> GetCnd_MovtosUltimoUP(int idcont,int idcondo)
    {
        string str="";
        
            // This is narrower than the previous query: only the UP and UPSINCRO markers match,
            // and DOWNSINCRO rows are left out.
            str="select * from Cnd_Parqueo where (token='UP' or token='UPSINCRO') ";
        

        var query =_sqlconnection.Query<Datos.Tablas.Cnd_Parqueo>(str);
        return query;
    }

    public IEnumerable<Datos.Tablas.Cnd_Parqueo> GetCar_Ingresado(string registro)
    {
        string str="";

        // Obtener el año, mes y día por separado y convertirlos a cadenas
        int anio = System.DateTime.Now.Year;
        int mes = System.DateTime.Now.Month;
        int dia = System.DateTime.Now.Day;

        // D4 and D2 pad with zeros, so month 3 becomes 03 and day 7 becomes 07, which matches the
        // zero-padded output of strftime('%Y-%m-%d').
        string anioString = anio.ToString("D4");
        string mesString = mes.ToString("D2");
        string diaString = dia.ToString("D2");


        // The date is compared as one 'yyyy-mm-dd' text, so only dates from today on match.
        str = "select * from Cnd_Parqueo where alm_registro = ? and movto='IN' and strftime('%Y-%m-%d', Fecha) >= '" + anioString + "-" + mesString + "-" + diaString + "' order by fecha desc ";



        // The registro value is bound to the single placeholder. The results come newest first,
        // ordered by fecha.
        var query = _sqlconnection.Query<Datos.Tablas.Cnd_Parqueo>(str, registro);
        return query;
    }



}
