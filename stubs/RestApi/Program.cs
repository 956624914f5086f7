// Stand-in for the university's backend server (RestApi): the OData reads and Api writes the app makes, rows kept in memory.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RestApi;

/// <summary>
/// Serves GET /RestApi/oData/{set}, POST /RestApi/Api/{route}, PUT /RestApi/Api/{route}/{key}
/// and GET /RestApi/Api/{route} on the address given by --urls, over the tables loaded from
/// --data (a JSON file of the form {"table": [rows...]}).
/// </summary>
public static class Program
{
    public static void Main(string[] args) => Create(args).Run();

    /// <summary>Builds the server; the caller runs or starts it.</summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        var app = builder.Build();
        var store = new Store(builder.Configuration["data"]);

        // The set is the table's name followed by "OData" (or "Odata").
        app.MapGet("/RestApi/oData/{set}", (string set, HttpRequest request) =>
        {
            string table = set.EndsWith("odata", StringComparison.OrdinalIgnoreCase) ? set[..^5] : set;
            try
            {
                var rows = ODataQuery.Apply(store.Rows(table), request.QueryString.Value).ToList();
                return Json(new JObject { ["value"] = new JArray(rows) }, StatusCodes.Status200OK);
            }
            catch (FormatException ex)
            {
                return Results.BadRequest(ex.Message);
            }
        });

        app.MapGet("/RestApi/Api/{route}", (string route) =>
            Json(new JArray(store.Rows(route)), StatusCodes.Status200OK));

        app.MapPost("/RestApi/Api/{route}", async (string route, HttpRequest request) =>
        {
            JObject? row = await ReadBody(request);
            if (row == null)
                return Results.BadRequest("The body must be a JSON object.");
            int key = store.Add(route, KeyName(route, row), row);
            request.HttpContext.Response.Headers.Location =
                $"{request.Scheme}://{request.Host}{request.PathBase}{request.Path.Value!.TrimEnd('/')}/{key}";
            return Json(row, StatusCodes.Status201Created);
        });

        app.MapPut("/RestApi/Api/{route}/{key}", async (string route, string key, HttpRequest request) =>
        {
            JObject? row = await ReadBody(request);
            if (row == null)
                return Results.BadRequest("The body must be a JSON object.");
            return store.Replace(route, KeyName(route, row), key, row) ? Results.NoContent() : Results.NotFound();
        });

        QrBank.Map(app);
        return app;
    }

    /// <summary>
    /// The incident header is read back by its key cndClave, the monitor rows by Clave; the survey
    /// rows carry theirs as idClave; any other row gets an "id".
    /// </summary>
    static string KeyName(string route, JObject row)
    {
        if (route.Equals("Cnd_IncidenciasHD", StringComparison.OrdinalIgnoreCase))
            return "cndClave";
        if (route.Equals("Cnd_MonitorTrx", StringComparison.OrdinalIgnoreCase))
            return "Clave";
        return row.Properties().Any(p => p.Name.Equals("idClave", StringComparison.OrdinalIgnoreCase)) ? "idClave" : "id";
    }

    /// <summary>
    /// Bodies come from DataContractJsonSerializer: Newtonsoft reads their \/Date(...)\/ values
    /// as dates, which are then written back in ISO form.
    /// </summary>
    internal static async Task<JObject?> ReadBody(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        string text = await reader.ReadToEndAsync();
        try
        {
            return JsonConvert.DeserializeObject<JToken>(text) as JObject;
        }
        catch (JsonException)
        {
            return null;
        }
    }

    internal static IResult Json(JToken body, int status) =>
        Results.Content(body.ToString(Formatting.None), "application/json; charset=utf-8", null, status);
}
