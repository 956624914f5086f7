using MauiHost.Platform;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelbeDex.Tests;

/// <summary>
/// The app as a user meets it: the backend stand-in started in-process on a free port with the
/// test's own rows, and the app started on the platform host against it, with its own data folder.
/// </summary>
public sealed class AppSession : IDisposable
{
    readonly WebApplication _server;
    readonly string _dir = Directory.CreateTempSubdirectory("velbedex-app").FullName;

    public string Root { get; }
    public HostPlatform Host { get; private set; }

    /// <summary>A semester, a student (registration 12345, agenda 4321) and a teacher (agenda 200).</summary>
    public static Dictionary<string, object[]> SampleData() => new()
    {
        ["app_semestre"] = new object[] { new { id = 1, semestre = "2025-1", deriva = 1, materias = 6, inscrito = 1, reingresante = 1,
            programadoapp = 1, deuda = 0, semestre_encuestas = "2025-1", qr = 0, ipqr = "", ipapp = "", habilitaBMSC = 0 } },
        ["vt_alumnos"] = new object[]
        {
            new { alm_registro = "0000012345", agd_codigo = "0000004321", NOMBRE = "ANA MARIA ROJAS", crr_codigo = "0101",
                crr_descripcion = "INGENIERIA DE SISTEMAS", pns_codigo = "3", mdl_codigo = "01", mdl_descripcion = "PRESENCIAL",
                tccp_codigo = "01", sca_codigo = "01", mat_costo = 350.0, desc_recargo = 0.0, sem_primera_materia = "2023-1",
                tstd_descripcion = "REGULAR", agd_docnro = "7654321", Tipo = 1 },
            new { alm_registro = "0000000200", agd_codigo = "0000000200", NOMBRE = "CARLOS PEREZ LIMA", crr_codigo = "0101",
                crr_descripcion = "INGENIERIA DE SISTEMAS", pns_codigo = "3", mdl_codigo = "01", mdl_descripcion = "PRESENCIAL",
                tccp_codigo = "", sca_codigo = "", mat_costo = 0.0, desc_recargo = 0.0, sem_primera_materia = "",
                tstd_descripcion = "DOCENTE", agd_docnro = "4567890", Tipo = 2 },
        },
    };

    public AppSession(Dictionary<string, object[]> data = null)
    {
        data ??= SampleData();
        var port = FreePort();
        Root = $"http://127.0.0.1:{port}/";
        // the semester row points the app's own addresses (ipapp, ipqr) at this server
        var semestre = JObject.FromObject(data["app_semestre"][0]);
        semestre["ipapp"] = semestre["ipqr"] = $"127.0.0.1:{port}";
        data["app_semestre"] = new object[] { semestre };
        var archivo = Path.Combine(_dir, "data.json");
        File.WriteAllText(archivo, JsonConvert.SerializeObject(data));
        _server = RestApi.Program.Create(new[] { "--urls", Root.TrimEnd('/'), "--data", archivo });
        _server.StartAsync().GetAwaiter().GetResult();
        Start();
    }

    void Start() => Host = HostPlatform.Start(() => MauiProgram.CreateMauiApp(), Root, Path.Combine(_dir, "host"), TextWriter.Null);

    /// <summary>Closes the app and starts it again on the same data folder.</summary>
    public void Restart()
    {
        Host.Dispose();
        Start();
    }

    /// <summary>Logs in with the code and goes past the welcome page into the shell.</summary>
    public AppSession Login(string codigo)
    {
        Host.Run("type txtCodigo " + codigo);
        Host.Run("tap Ingresar");
        Host.Run("tap Continuar");
        return this;
    }

    /// <summary>Rows the server holds for a table, as the app reads them.</summary>
    public JArray Rows(string tabla) =>
        (JArray)JObject.Parse(new HttpClient().GetStringAsync(Root + "RestApi/oData/" + tabla + "OData").Result)["value"];

    public T OnUi<T>(Func<T> f) => Host.Ui.Invoke(f);

    /// <summary>The rows of the list or grid NAME as the screen shows them, a grid's header (row 0) included.</summary>
    public string[] Listed(string name) =>
        Host.Show().Split('\n').SkipWhile(l => !l.Trim().EndsWith(" " + name + ":")).Skip(1)
            .TakeWhile(l => l.StartsWith("    [")).Select(l => l.Trim()).ToArray();

    public void Dispose()
    {
        Host.Dispose();
        _server.StopAsync().GetAwaiter().GetResult();
        try { Directory.Delete(_dir, true); } catch (IOException) { }
    }

    static int FreePort()
    {
        var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
