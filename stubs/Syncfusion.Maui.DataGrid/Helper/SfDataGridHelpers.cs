// Stand-in for the vendor's SfDataGridHelpers (Syncfusion.Maui.DataGrid.Helper): only the members this repository calls.
using Syncfusion.Maui.Data;

namespace Syncfusion.Maui.DataGrid.Helper
{
    public static class SfDataGridHelpers
    {
        /// <summary>The image last loaded by <see cref="GetImageStream"/>; exporters read and clear it by reflection.</summary>
        internal static Stream? ExportingStream;

        /// <summary>The value of the dotted property path of the item.</summary>
        public static object? GetCellValue(SfDataGrid dataGrid, object data, string mappingName)
        {
            return PropertyPath.GetValue(data, mappingName);
        }

        /// <summary>An unbound column's expression with each {Property} replaced by that property of the item.</summary>
        public static object? GetUnboundCellValue(SfDataGrid dataGrid, DataGridColumn column, object data)
        {
            string? text = (column as DataGridUnboundColumn)?.Expression;
            if (text == null)
            {
                return null;
            }

            foreach (var property in data.GetType().GetProperties())
            {
                text = text.Replace("{" + property.Name + "}", Convert.ToString(property.GetValue(data)));
            }

            return text;
        }

        /// <summary>Opens the file of a file image into <see cref="ExportingStream"/>; null for any other image.</summary>
        public static Task<object?>? GetImageStream(SfDataGrid dataGrid, ImageSource? imageSource)
        {
            if (imageSource is not FileImageSource file || !File.Exists(file.File))
            {
                return null;
            }

            ExportingStream = File.OpenRead(file.File);
            return Task.FromResult<object?>(ExportingStream);
        }

        /// <summary>How many stacked header rows, from rowIndex upwards, have no cell over any column of the run.</summary>
        public static int GetHeightLimit(this SfDataGrid dataGrid, CoveredCellInfo coveredCell, int rowIndex)
        {
            int indent = GridIndexResolver.ResolveToStartColumnIndex(dataGrid);
            int count = 0;
            for (int row = rowIndex; row >= 0 && row < dataGrid.StackedHeaderRows.Count; row--)
            {
                bool covered = dataGrid.StackedHeaderRows[row].Columns
                    .SelectMany(stackedColumn => dataGrid.GetChildSequence(stackedColumn, row))
                    .Any(column => column + indent >= coveredCell.Left && column + indent <= coveredCell.Right);
                if (covered)
                {
                    break;
                }

                count++;
            }

            return count;
        }

        /// <summary>Indexes in the grid's columns of the columns the stacked column spans.</summary>
        public static List<int> GetChildSequence(this SfDataGrid dataGrid, DataGridStackedColumn stackedColumn, int rowIndex)
        {
            return stackedColumn.ColumnMappingNames.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(name => dataGrid.Columns.IndexOf(dataGrid.Columns[name]!))
                .Where(index => index >= 0)
                .ToList();
        }

        /// <summary>The columns of the sequence that a stacked column before this one in the row already spans.</summary>
        public static IEnumerable<int> GetIntersectedChildColumn(this SfDataGrid dataGrid, List<int> childSequence, DataGridStackedHeaderRow stackedHeaderRow, DataGridStackedColumn stackedColumn)
        {
            return stackedHeaderRow.Columns.TakeWhile(column => column != stackedColumn)
                .SelectMany(column => dataGrid.GetChildSequence(column, 0))
                .Intersect(childSequence)
                .ToList();
        }

        /// <summary>The columns spanned by the cells of the row above that share a column with the sequence.</summary>
        public static List<int> CheckChildSequence(this SfDataGrid dataGrid, List<int> childSequence, DataGridStackedHeaderRow parentRow, DataGridStackedColumn stackedColumn)
        {
            return parentRow.Columns
                .Select(column => dataGrid.GetChildSequence(column, 0))
                .Where(sequence => sequence.Intersect(childSequence).Any())
                .SelectMany(sequence => sequence)
                .ToList();
        }
    }
}
