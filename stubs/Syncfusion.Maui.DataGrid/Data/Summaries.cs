// Stand-in for the vendor's ISummaryColumn, SummaryType, SummaryRecordEntry and SummaryCreator (Syncfusion.Maui.Data): only the members this repository calls.
using System.Globalization;
using System.Text.RegularExpressions;
using Syncfusion.Maui.DataGrid;

namespace Syncfusion.Maui.Data
{
    public enum SummaryType
    {
        /// <summary>Count, Sum, Average, Min and Max of the values read as numbers.</summary>
        DoubleAggregate,
    }

    public interface ISummaryColumn
    {
        /// <summary>Name of the column's placeholder in its row's title.</summary>
        string Name { get; set; }

        string MappingName { get; set; }

        /// <summary>Text with {Count}, {Sum}, {Average}, {Min} or {Max}, each with an optional .NET format after a colon.</summary>
        string? Format { get; set; }

        SummaryType SummaryType { get; set; }
    }

    /// <summary>A summary row over a set of records.</summary>
    public class SummaryRecordEntry
    {
        internal SummaryRecordEntry(DataGridSummaryRow summaryRow, IReadOnlyList<RecordEntry> records)
        {
            SummaryRow = summaryRow;
            Records = records;
        }

        public DataGridSummaryRow SummaryRow { get; }

        internal IReadOnlyList<RecordEntry> Records { get; }
    }

    public static class SummaryCreator
    {
        private static readonly Regex Placeholder = new Regex(@"\{(Count|Sum|Average|Min|Max)(?::([^}]*))?\}");

        /// <summary>The formatted summary of the summary column mapped to the property, or empty text.</summary>
        public static string GetSummaryDisplayText(SummaryRecordEntry summary, string mappingName, ICollectionViewAdv view)
        {
            var column = summary.SummaryRow.SummaryColumns.FirstOrDefault(column => column.MappingName == mappingName);
            return column == null ? string.Empty : FormatSummary(summary, column);
        }

        /// <summary>The row's title (or the given format) with each {Name} of a summary column replaced by its summary.</summary>
        public static string GetSummaryDisplayTextForRow(SummaryRecordEntry summary, ICollectionViewAdv view, string? format = null)
        {
            string text = format ?? summary.SummaryRow.Title ?? string.Empty;
            foreach (var column in summary.SummaryRow.SummaryColumns)
            {
                text = text.Replace("{" + column.Name + "}", FormatSummary(summary, column));
            }

            return text;
        }

        private static string FormatSummary(SummaryRecordEntry summary, ISummaryColumn column)
        {
            var culture = CultureInfo.CurrentCulture;
            var numbers = new List<double>();
            foreach (var record in summary.Records)
            {
                if (double.TryParse(Convert.ToString(PropertyPath.GetValue(record.Data, column.MappingName), culture), NumberStyles.Any, culture, out double number))
                {
                    numbers.Add(number);
                }
            }

            return Placeholder.Replace(column.Format ?? string.Empty, match =>
            {
                double value = match.Groups[1].Value switch
                {
                    "Count" => numbers.Count,
                    "Sum" => numbers.Sum(),
                    "Average" => numbers.Count == 0 ? 0 : numbers.Average(),
                    "Min" => numbers.Count == 0 ? 0 : numbers.Min(),
                    _ => numbers.Count == 0 ? 0 : numbers.Max(),
                };
                return match.Groups[2].Success ? value.ToString(match.Groups[2].Value, culture) : value.ToString(culture);
            });
        }
    }
}
