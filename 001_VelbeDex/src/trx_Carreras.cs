/*
 * Reads subject rows from tabla_carreras into tbl_Carreras objects through a connection that each
 * instance opens. Three methods build fixed queries and bind the career and either the modality or
 * the pensum as parameters. The other two run whatever SQL text the caller passes, so the caller
 * chooses the columns and filters.
 */
namespace VelbeDex;
using SQLite;
using System.Collections.Generic;

public class trx_Carreras
{
	SQLiteConnection _sqlconnection;
	public trx_Carreras()
	{
			_sqlconnection    = new SQLiteConnection (Variables.g_pathMaster,true);
	}
      
    /// <summary>
    /// Instead of using a parameter, pns_codigo is matched against the same row's crr_pensumactual
    /// column. Only the career and modalidad are bound.
    /// </summary>
    public IEnumerable<tbl_Carreras> Traer_CarrerasBis(string modalidad, string carrera)
    {
        var query =_sqlconnection.Query<tbl_Carreras>("select Mat_Sigla, Mat_Descripcion,pns_nivel,sigla_requisito,mate_requisito, cant_materias " +
                                                       " from tabla_carreras where crr_codigo=? and pns_codigo=crr_pensumactual and nva_codigo=?", carrera, modalidad);

        return query;
    }

    public IEnumerable<tbl_Carreras> Traer_MiCarrera(string modalidad, string carrera, string pensum)
    {            
        // Rows are filtered by career and by the given pensum code.
        var query= _sqlconnection.Query<tbl_Carreras>("select   Mat_Sigla, Mat_Descripcion,pns_nivel,sigla_requisito,mate_requisito,cant_materias " +
                                                        " from tabla_carreras where crr_codigo=? and pns_codigo=?", carrera, pensum );
        return query;
    }
    /// <summary>
    /// The filter is the same as in Traer_MiCarrera, but LIMIT 1 returns at most one row. With no
    /// ORDER BY, SQLite decides which matching row that is.
    /// </summary>
    public IEnumerable<tbl_Carreras> Traer_MiCarreraParaCalculo(string modalidad, string carrera, string pensum)
    {            
        var query= _sqlconnection.Query<tbl_Carreras>("select Mat_Sigla, Mat_Descripcion,pns_nivel,sigla_requisito,mate_requisito,cant_materias " +
                                                        " from tabla_carreras where crr_codigo=? and pns_codigo=? LIMIT 1", carrera, pensum );
        return query;
    }
    /// <summary>
    /// The SQL text runs as given, and sqlite-net maps the result columns to tbl_Carreras
    /// properties by name.
    /// </summary>
    public IEnumerable<tbl_Carreras> Traer_Carreras(string consulta)
    {
     
        var query =_sqlconnection.Query<tbl_Carreras>(consulta);
        return query;
    }
    
    public IEnumerable<tbl_Carreras> Traer_CarrerasGral(string consulta)
    {
     
        var query =_sqlconnection.Query<tbl_Carreras>(consulta);
        return query;
    }
}
