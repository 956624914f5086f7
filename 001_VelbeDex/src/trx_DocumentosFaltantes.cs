/*
 * Queries subject rows of tabla_carreras into tbl_Carreras objects through a connection that each
 * instance opens. Compared with trx_Carreras, the fixed queries here leave out cant_materias, and
 * Traer_MiCarrera here also filters by modality. The two remaining methods run caller-supplied SQL
 * exactly as written.
 */
namespace VelbeDex;
using SQLite;
using System.Collections.Generic;
using System.Linq;

public class trx_DocumentosFaltantes
{
	SQLiteConnection _sqlconnection;

	public trx_DocumentosFaltantes()
	{
	_sqlconnection    = new SQLiteConnection (Variables.g_pathMaster,true);
	}

   

    /// <summary>
    /// The pensum comes from each row's own crr_pensumactual column rather than from an argument.
    /// </summary>
    public IEnumerable<tbl_Carreras> Traer_CarrerasBis(string modalidad, string carrera)
    {

        var query =_sqlconnection.Query<tbl_Carreras>("select Mat_Sigla, Mat_Descripcion,pns_nivel,sigla_requisito,mate_requisito " +
                                                                         " from tabla_carreras where crr_codigo=? and pns_codigo=crr_pensumactual and nva_codigo=?", carrera, modalidad);
        return query;
    }

    public IEnumerable<tbl_Carreras> Traer_MiCarrera(string modalidad, string carrera, string pensum)
    {
     
        // carrera, pensum and modalidad are bound in that order to the three placeholders.
        var query =_sqlconnection.Query<tbl_Carreras>("select Mat_Sigla, Mat_Descripcion,pns_nivel,sigla_requisito,mate_requisito " +
                                                                         " from tabla_carreras where crr_codigo=? and pns_codigo=? and nva_codigo=?", carrera, pensum, modalidad);
        return query;
    }

    /// <summary>
    /// The query text is executed as given, and columns are mapped to tbl_Carreras properties by
    /// name.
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
