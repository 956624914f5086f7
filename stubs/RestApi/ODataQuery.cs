// Stand-in for the university's backend server (RestApi): the OData query options the app sends ($filter, $orderby, $top).
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RestApi;

/// <summary>
/// Applies $filter (eq, ne, and, or, parentheses; string, number and property operands),
/// $orderby (keys with asc/desc) and $top to a table's rows. Other options are ignored. Property
/// names match in any letter case; a property a row lacks reads as null. Malformed options
/// throw FormatException.
/// </summary>
public static class ODataQuery
{
    /// <summary>
    /// rawQuery is the query string as received. Each part is unescaped on its own after the
    /// split on '&amp;', so an escaped '&amp;' inside a value stays in the value; '+' stays a '+'
    /// (the app sends spaces as %20, never as '+').
    /// </summary>
    public static IEnumerable<JObject> Apply(IEnumerable<JObject> rows, string? rawQuery)
    {
        string? filter = null, orderby = null, top = null;
        foreach (string part in (rawQuery ?? "").TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int equals = part.IndexOf('=');
            string name = Uri.UnescapeDataString(equals < 0 ? part : part[..equals]).Trim();
            string value = equals < 0 ? "" : Uri.UnescapeDataString(part[(equals + 1)..]).Trim();
            if (name.Equals("$filter", StringComparison.OrdinalIgnoreCase)) filter = value;
            else if (name.Equals("$orderby", StringComparison.OrdinalIgnoreCase)) orderby = value;
            else if (name.Equals("$top", StringComparison.OrdinalIgnoreCase)) top = value;
        }
        if (!string.IsNullOrEmpty(filter))
            rows = rows.Where(new FilterParser(filter).Parse());
        if (!string.IsNullOrEmpty(orderby))
            rows = OrderBy(rows, orderby);
        if (!string.IsNullOrEmpty(top))
        {
            if (!int.TryParse(top, NumberStyles.None, CultureInfo.InvariantCulture, out int count))
                throw new FormatException("$top must be a whole number: " + top);
            rows = rows.Take(count);
        }
        return rows;
    }

    static IEnumerable<JObject> OrderBy(IEnumerable<JObject> rows, string spec)
    {
        IOrderedEnumerable<JObject>? sorted = null;
        foreach (string item in spec.Split(','))
        {
            string[] words = item.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words.Length > 2 || (words.Length == 2 && words[1] != "asc" && words[1] != "desc"))
                throw new FormatException("Bad $orderby key: " + item);
            string name = words[0];
            bool descending = words.Length == 2 && words[1] == "desc";
            Func<JObject, JToken?> get = row => row.GetValue(name, StringComparison.OrdinalIgnoreCase);
            if (sorted == null)
                sorted = descending ? rows.OrderByDescending(get, ValueOrder.Instance) : rows.OrderBy(get, ValueOrder.Instance);
            else
                sorted = descending ? sorted.ThenByDescending(get, ValueOrder.Instance) : sorted.ThenBy(get, ValueOrder.Instance);
        }
        return sorted ?? rows;
    }

    static bool IsNull(JToken? value) => value == null || value.Type == JTokenType.Null;

    static bool IsNumber(JToken value) => value.Type is JTokenType.Integer or JTokenType.Float;

    /// <summary>A value as text: strings as they are, numbers in invariant form.</summary>
    public static string Text(JToken value) =>
        value is JValue { Value: DateTime d } ? d.ToString("yyyy-MM-dd'T'HH:mm:ss.FFFFFFFK", CultureInfo.InvariantCulture) :
        value is JValue v ? Convert.ToString(v.Value, CultureInfo.InvariantCulture) ?? "" : value.ToString(Formatting.None);

    /// <summary>Numbers compare as numbers; where the types differ (e.g. 123 and '123') they compare as text.</summary>
    static bool Same(JToken? a, JToken? b)
    {
        if (IsNull(a) || IsNull(b))
            return IsNull(a) && IsNull(b);
        if (IsNumber(a!) && IsNumber(b!))
            return a!.Value<decimal>() == b!.Value<decimal>();
        return Text(a!) == Text(b!);
    }

    /// <summary>Nulls first, numbers by value, anything else by its text ignoring letter case.</summary>
    sealed class ValueOrder : IComparer<JToken?>
    {
        public static readonly ValueOrder Instance = new();

        public int Compare(JToken? a, JToken? b)
        {
            if (IsNull(a) || IsNull(b))
                return (IsNull(a) ? 0 : 1) - (IsNull(b) ? 0 : 1);
            if (IsNumber(a!) && IsNumber(b!))
                return a!.Value<decimal>().CompareTo(b!.Value<decimal>());
            return string.Compare(Text(a!), Text(b!), StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// or-expression := and-expression ("or" and-expression)*;
    /// and-expression := primary ("and" primary)*;
    /// primary := "(" or-expression ")" | operand ("eq" | "ne") operand;
    /// operand := 'string' ('' is a quote) | number | property.
    /// </summary>
    sealed class FilterParser
    {
        readonly List<(char Kind, string Text)> tokens = new();
        int position;

        public FilterParser(string filter)
        {
            int i = 0;
            while (i < filter.Length)
            {
                char c = filter[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '(' || c == ')')
                {
                    tokens.Add((c, c.ToString()));
                    i++;
                }
                else if (c == '\'')
                {
                    var text = new StringBuilder();
                    for (i++; ; i++)
                    {
                        if (i >= filter.Length)
                            throw new FormatException("Unclosed string in $filter: " + filter);
                        if (filter[i] == '\'')
                        {
                            if (i + 1 < filter.Length && filter[i + 1] == '\'')
                                i++;
                            else
                                break;
                        }
                        text.Append(filter[i]);
                    }
                    i++;
                    tokens.Add(('s', text.ToString()));
                }
                else if (char.IsDigit(c) || c == '-')
                {
                    int start = i++;
                    // Number tokens take only digits and a point, with no exponent, so an OData
                    // literal such as 1e5 splits into 1 and the word e5 and ends in
                    // FormatException.
                    while (i < filter.Length && (char.IsDigit(filter[i]) || filter[i] == '.'))
                        i++;
                    tokens.Add(('n', filter[start..i]));
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    int start = i++;
                    while (i < filter.Length && (char.IsLetterOrDigit(filter[i]) || filter[i] == '_'))
                        i++;
                    tokens.Add(('w', filter[start..i]));
                }
                else
                {
                    throw new FormatException($"Unexpected '{c}' in $filter: {filter}");
                }
            }
        }

        public Func<JObject, bool> Parse()
        {
            var test = Or();
            if (position < tokens.Count)
                throw new FormatException("Unexpected '" + tokens[position].Text + "' in $filter");
            return test;
        }

        bool IsWord(string word) => position < tokens.Count && tokens[position].Kind == 'w' && tokens[position].Text == word;

        Func<JObject, bool> Or()
        {
            var left = And();
            while (IsWord("or"))
            {
                position++;
                var l = left;
                var r = And();
                left = row => l(row) || r(row);
            }
            return left;
        }

        Func<JObject, bool> And()
        {
            var left = Primary();
            while (IsWord("and"))
            {
                position++;
                var l = left;
                var r = Primary();
                left = row => l(row) && r(row);
            }
            return left;
        }

        Func<JObject, bool> Primary()
        {
            if (position < tokens.Count && tokens[position].Kind == '(')
            {
                position++;
                var inner = Or();
                if (position >= tokens.Count || tokens[position].Kind != ')')
                    throw new FormatException("Missing ')' in $filter");
                position++;
                return inner;
            }
            var left = Operand();
            bool equal = IsWord("eq");
            // OData also defines gt, ge, lt, le, not and functions such as contains; this stub
            // accepts only eq and ne between operands and throws FormatException for any other
            // operator.
            if (!equal && !IsWord("ne"))
                throw new FormatException("Expected 'eq' or 'ne' in $filter");
            position++;
            var right = Operand();
            return row => Same(left(row), right(row)) == equal;
        }

        Func<JObject, JToken?> Operand()
        {
            if (position >= tokens.Count)
                throw new FormatException("Missing operand in $filter");
            var (kind, text) = tokens[position++];
            switch (kind)
            {
                case 's':
                    var s = new JValue(text);
                    return _ => s;
                case 'n':
                    if (!decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal number))
                        throw new FormatException("Bad number in $filter: " + text);
                    var n = new JValue(number);
                    return _ => n;
                case 'w' when text is not ("eq" or "ne" or "and" or "or"):
                    // OData reads true, false and null as literals, but here they are property
                    // names, so "x eq null" matches null values only while a row has no property
                    // named null in any letter case.
                    return row => row.GetValue(text, StringComparison.OrdinalIgnoreCase);
                default:
                    throw new FormatException("Unexpected '" + text + "' in $filter");
            }
        }
    }
}
