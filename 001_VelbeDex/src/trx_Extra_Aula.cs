/*
 * Provides data access for the Extra_aula table in the master SQLite database: inserts, duplicate
 * cleanup, reads by idcondo, and sync queries that select rows by their token marker. The two sync
 * queries take their condition from Variables.g_tipoPerso and Variables.g_condo instead of from
 * their parameters, so those globals must be set before either is called. Several readers run
 * caller-built SQL text as it stands and map the result to Extra_aula or Extra_aulaMini.
 */
namespace VelbeDex;
using System;
using SQLite;
using System.Collections.Generic;
using VelbeDex.Datos.Tablas;

public class trx_Extra_Aula
{
	SQLiteConnection _sqlconnection;

	public trx_Extra_Aula()
	{
	_sqlconnection    = new SQLiteConnection (Variables.g_pathMaster,true);
	}
    /// <summary>
    /// Only the lowest rowid of each group with equal idcondo, alm_registro, agd_codigo,
    /// agd_docente and nro_consulta is kept. For example, rowids 4 and 9 with the same values leave
    /// only 4.
    /// </summary>
    public void BorrarFilasDuplicadasExtraAuls(int idcondo)
    {
        // Eliminar registros duplicados basados en idcondo, alm_regstro, agd_codigo, agd_docente, nro_consulta
        string sql = "delete from Extra_aula where idcondo=" + idcondo.ToString() + " and rowid not in (select min(rowid) from Extra_aula where idcondo=" + idcondo.ToString() + " group by idcondo, alm_registro, agd_codigo, agd_docente,  nro_consulta)";
        _sqlconnection.Execute(sql);
    }
    public IEnumerable<Extra_aula> GetCantidadConsultas(int idcondo)
    {
        return _sqlconnection.Query<Extra_aula>("select * from extra_aula where idcondo=? order by nro_consulta desc", idcondo);
    }
    public IEnumerable<Datos.Tablas.Extra_aula> Traer_MisConsultas(string isql)
    {

        var query =_sqlconnection.Query<Datos.Tablas.Extra_aula>(isql);
        return query;
    }
    public IEnumerable<Extra_aula> Todos()
    {
        string isql;
        // Only rows whose estado is 9999 are returned.
        isql="select * from extra_aula where estado=9999";
     	var query =_sqlconnection.Query<Extra_aula>(isql);
        return query;



    }
    public IEnumerable<Extra_aula> TodosLog()
    {
        string isql;
        // Every row is returned, with no filter and no ordering.
        isql="select * from extra_aula";
     	var query =_sqlconnection.Query<Extra_aula>(isql);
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

    public IEnumerable<Extra_aula> GetCnd_IncidenciasHDSinBajarAMovil(int idcont,int idcondo)
    {
        string str="";
        // With g_tipoPerso 2, rows with estado 2 are excluded. With g_tipoPerso 1, estado 2 and 3
        // are both excluded. For any other value neither branch runs, and str stays empty.
        if(Variables.g_tipoPerso==2) {
            str= "select * from Extra_Aula  where (token='DOWNSINCRO' or Token='UP' or Token='UPSINCRO') and (estado != 2)  "+
                     "and idcondo="+Variables.g_condo.ToString()+
                     " Order by nro_consulta DESC";
		} 
        if(Variables.g_tipoPerso==1) {   
            str= "select * from Extra_Aula  where (token='DOWNSINCRO' or Token='UP' or Token='UPSINCRO') and (estado != 2 and estado != 3)  "+
				 "and idcondo="+Variables.g_condo.ToString()+
                 " Order by nro_consulta DESC";
		} 
        var query =_sqlconnection.Query<Extra_aula>(str);
        return query;
    }
    public IEnumerable<Extra_aula> GetCnd_IncidenciasHDUltimoUP(int idcont,int idcondo)
    {
        string str="";
        // The tipo rules are the same as in GetCnd_IncidenciasHDSinBajarAMovil, but only the UP
        // and UPSINCRO markers match. g_condo is written into the SQL text.
        if(Variables.g_tipoPerso==2) {   
            str="select * from Extra_aula where (token='UP' or token='UPSINCRO') and (estado != 2)  "+
				 "and  idcondo="+Variables.g_condo.ToString()+
                 " Order by nro_consulta DESC";
		} 
        if(Variables.g_tipoPerso==1) {   
        str="select * from Extra_aula where (token='UP' or token='UPSINCRO') and (estado != 2 and estado !=3)  "+
				 "and  idcondo="+Variables.g_condo.ToString()+
                 " Order by nro_consulta DESC";
        }

        var query =_sqlconnection.Query<Extra_aula>(str);
        return query;
    }


    public IEnumerable<MaxClaveDT> GetCantidadCitas(int idcondo)
    {
        // Returns the highest Clave for the idcondo in a one-element sequence, or an empty
        // sequence when that idcondo has no rows.
        return _sqlconnection.Query<MaxClaveDT>("select Clave from extra_aula where idcondo=? order by Clave DESC LIMIT 1",idcondo);
    }   

    public void Add_Consulta(Extra_aula student)
    {
        try
        {
            // The catch rethrows the original exception, so the caller sees any insert failure
            // unchanged.
            _sqlconnection.Insert (student);
        }
        catch(Exception)
        {
            throw;
        }
    }

    public void Ejecutar(string isql)
    {
        _sqlconnection.Execute (isql);  
    }
    public IEnumerable<Datos.Tablas.Extra_aulaMini> Consultas(string isql)
    {
        // Results are mapped onto Extra_aulaMini rather than Extra_aula, with columns matched to
        // properties by name.
        var query =_sqlconnection.Query<Datos.Tablas.Extra_aulaMini>(isql);
        return query;
    }


}
