// Stand-in for the university's backend server (RestApi): its tables, kept in memory.
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RestApi;

/// <summary>
/// Tables of JSON rows, by name (any letter case). A table nobody filled is empty. Rows are
/// never changed once stored: a PUT puts a new row in the old one's place.
/// </summary>
public sealed class Store
{
    readonly Dictionary<string, List<JObject>> tables = new(StringComparer.OrdinalIgnoreCase);
    readonly object gate = new();

    /// <summary>Loads {"table": [rows...]} from path; strings are kept as written (no date parsing).</summary>
    public Store(string? path)
    {
        if (string.IsNullOrEmpty(path))
            return;
        using var reader = new JsonTextReader(File.OpenText(path)) { DateParseHandling = DateParseHandling.None };
        foreach (var table in JObject.Load(reader).Properties())
            tables[table.Name] = table.Value.Children<JObject>().ToList();
    }

    public List<JObject> Rows(string table)
    {
        lock (gate)
            return tables.TryGetValue(table, out var rows) ? new List<JObject>(rows) : new List<JObject>();
    }

    /// <summary>Stores row with the next integer key (one more than the largest) and returns the key.</summary>
    public int Add(string table, string keyName, JObject row)
    {
        lock (gate)
        {
            if (!tables.TryGetValue(table, out var rows))
                tables[table] = rows = new List<JObject>();
            int key = rows.Select(r => KeyNumber(Key(r, keyName))).DefaultIfEmpty(0).Max() + 1;
            SetKey(row, keyName, new JValue(key));
            rows.Add(row);
            return key;
        }
    }

    /// <summary>Puts row in place of the row whose key reads as key, keeping that key; false when there is none.</summary>
    public bool Replace(string table, string keyName, string key, JObject row)
    {
        lock (gate)
        {
            if (!tables.TryGetValue(table, out var rows))
                return false;
            int index = rows.FindIndex(r => Key(r, keyName) is JValue v && ODataQuery.Text(v) == key);
            if (index < 0)
                return false;
            SetKey(row, keyName, Key(rows[index], keyName)!.DeepClone());
            rows[index] = row;
            return true;
        }
    }

    static JToken? Key(JObject row, string keyName) => row.GetValue(keyName, StringComparison.OrdinalIgnoreCase);

    static int KeyNumber(JToken? key) =>
        key != null && int.TryParse(ODataQuery.Text(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) ? n : 0;

    /// <summary>Puts the key first under keyName, in place of the body's own key property (any letter case).</summary>
    static void SetKey(JObject row, string keyName, JToken value)
    {
        row.Properties().FirstOrDefault(p => p.Name.Equals(keyName, StringComparison.OrdinalIgnoreCase))?.Remove();
        row.AddFirst(new JProperty(keyName, value));
    }
}
