/*
 * Checks the shipped SQLite database against the app's data classes. Each test copies Master.db3
 * into its own temp folder and points the static Variables.g_pathMaster at it. Dispose deletes the
 * folder. The assembly attribute below turns off parallel runs for every test class, so no two
 * tests change g_pathMaster or the process-wide dispatcher at the same time.
 */
using SQLite;
using VelbeDex;
using VelbeDex.Datos.Tablas;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelbeDex.Tests;

/// <summary>
/// The local database the app ships (Resources/Raw/Master.db3) under the first commit's CRUD
/// classes: each test works on a fresh copy.
/// </summary>
public class LocalDatabaseTests : IDisposable
{
    /// <summary>
    /// Gives each test its own folder, because xUnit creates one instance per test.
    /// </summary>
    readonly string _dir = Directory.CreateTempSubdirectory("velbedex-db").FullName;

    public LocalDatabaseTests()
    {
        Variables.g_pathMaster = Path.Combine(_dir, "Master.db3");
        // The database is copied from the test output folder. The copy cannot collide with an
        // existing file because the folder is new.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Master.db3"), Variables.g_pathMaster);
    }

    public void Dispose()
    {
        // The recursive delete also removes any files SQLite left next to the copy.
        Directory.Delete(_dir, true);
    }

    [Fact]
    public void Temporal_row_is_read_back_under_the_names_the_pages_use()
    {
        // The row is written with plain SQL, and the connection is closed before the CRUD classes
        // read it.
        using (var db = new SQLiteConnection(Variables.g_pathMaster))
            db.Execute("insert into Temporal (idCont, Nombre, TPerso, alm_registro, agd_codigo, idCondominio) values (?,?,?,?,?,?)",
                1234, "ANA PEREZ", 1, "0000001234", "777", 999);

        var fila = new Glb_AdOrganiCRUD().Get_Temporal().Single();

        // The same columns come back under other casings, such as IDcont and NOMBRE.
        Assert.Equal(1234, fila.IDcont);
        Assert.Equal("ANA PEREZ", fila.NOMBRE);
        Assert.Equal(1, fila.Tperso);
        Assert.Equal("0000001234", fila.alm_registro);
        Assert.Equal(999, new TemporalCRUD().Get_TemporalDT().Single().idCondominio);
    }

    [Fact]
    public void Notifications_of_a_site_come_newest_first_and_other_sites_stay_out()
    {
        var crud = new Cnd_IncidenciasHDDB();
        // The dates are text in yyyy-MM-dd HH:mm form, where string order and date order agree.
        // The condo 1 row must not appear.
        crud.AddCnd_IncidenciasHD(new Cnd_IncidenciasHD { IdCondo = 999, IdCont = 5, Titulo = "vieja", Fecha = "2026-01-02 10:00" });
        crud.AddCnd_IncidenciasHD(new Cnd_IncidenciasHD { IdCondo = 999, IdCont = 5, Titulo = "nueva", Fecha = "2026-03-04 10:00" });
        crud.AddCnd_IncidenciasHD(new Cnd_IncidenciasHD { IdCondo = 1, IdCont = 5, Titulo = "otra sede", Fecha = "2026-05-06 10:00" });

        var titulos = crud.GetTodasLasNotificacionesPorCondo(999).Select(x => x.Titulo);

        Assert.Equal(new[] { "nueva", "vieja" }, titulos);
    }

    [Fact]
    public void Every_table_the_data_layer_maps_exists_in_the_shipped_database()
    {
        using var db = new SQLiteConnection(Variables.g_pathMaster);
        foreach (var tipo in new[] { typeof(Cnd_IncidenciasHD), typeof(Cnd_IncidenciasDT), typeof(Datos.Tablas.Cnd_TipoIncidencias),
                     typeof(Cnd_SubTipoIncidencias), typeof(Cnd_ParamCondo), typeof(Cnd_Sincro), typeof(Cnd_Documentos),
                     typeof(Cnd_Directorios), typeof(Extra_aula), typeof(AdOrgani), typeof(ProgramacionTmp), typeof(Temporal) })
        {
            var mapa = db.GetMapping(tipo);
            // Names are compared lower-cased, because SQLite column names are case-insensitive.
            var columnas = db.GetTableInfo(mapa.TableName).Select(c => c.Name.ToLowerInvariant()).ToHashSet();
            // Checks only that each mapped column exists; the table may have extra columns.
            Assert.All(mapa.Columns, c => Assert.Contains(c.Name.ToLowerInvariant(), columnas));
        }
    }
}
