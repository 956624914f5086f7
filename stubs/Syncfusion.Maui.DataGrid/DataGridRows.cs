// Stand-in for the vendor's summary, unbound and stacked header row types of Syncfusion.Maui.DataGrid (DataGridSummaryRow, DataGridTableSummaryRow, DataGridSummaryColumn, DataGridUnboundRow, DataGridStackedHeaderRow...): only the members this repository calls.
using System.Collections.ObjectModel;
using Syncfusion.Maui.Data;
using Syncfusion.Maui.GridCommon.ScrollAxis;

namespace Syncfusion.Maui.DataGrid
{
    /// <summary>A row of summaries over the records of the table or of a group.</summary>
    public class DataGridSummaryRow
    {
        /// <summary>Whether the row shows its title (with the summaries filled in) across all columns instead of a summary under each column.</summary>
        public bool ShowSummaryInRow { get; set; }

        /// <summary>Text in which each {Name} of a summary column is replaced by that column's summary.</summary>
        public string? Title { get; set; }

        public ObservableCollection<ISummaryColumn> SummaryColumns { get; } = new ObservableCollection<ISummaryColumn>();
    }

    public class DataGridTableSummaryRow : DataGridSummaryRow
    {
        public SummaryRowPosition Position { get; set; }
    }

    public class DataGridSummaryColumn : ISummaryColumn
    {
        public string Name { get; set; } = string.Empty;

        public string MappingName { get; set; } = string.Empty;

        public string? Format { get; set; }

        public SummaryType SummaryType { get; set; }
    }

    public enum DataGridUnboundRowPosition
    {
        FixedTop,
        Top,
        FixedBottom,
        Bottom,
    }

    public enum DataGridUnboundActions
    {
        QueryData,
    }

    /// <summary>A row whose cell values come from the grid's QueryUnboundRow event.</summary>
    public class DataGridUnboundRow
    {
        public DataGridUnboundRowPosition Position { get; set; }
    }

    public class DataGridUnboundRowEventArgs : EventArgs
    {
        internal DataGridUnboundRowEventArgs(DataGridUnboundRow row, DataGridUnboundActions action, object? value, DataGridColumn column, string? cellType, RowColumnIndex rowColumnIndex)
        {
            GridUnboundRow = row;
            UnboundAction = action;
            Value = value;
            Column = column;
            CellType = cellType;
            RowColumnIndex = rowColumnIndex;
        }

        public DataGridUnboundRow GridUnboundRow { get; }

        public DataGridUnboundActions UnboundAction { get; }

        public DataGridColumn Column { get; }

        public string? CellType { get; }

        public RowColumnIndex RowColumnIndex { get; }

        /// <summary>The cell's value; a handler of QueryData sets it.</summary>
        public object? Value { get; set; }
    }

    /// <summary>A header row above the column headers whose cells each span several columns.</summary>
    public class DataGridStackedHeaderRow
    {
        public ObservableCollection<DataGridStackedColumn> Columns { get; } = new ObservableCollection<DataGridStackedColumn>();
    }

    public class DataGridStackedColumn
    {
        public string? Text { get; set; }

        public string? MappingName { get; set; }

        /// <summary>Comma-separated mapping names of the grid columns the cell spans.</summary>
        public string ColumnMappingNames { get; set; } = string.Empty;
    }

    /// <summary>A run of columns, by index from the grid's first column including its group indent columns.</summary>
    public class CoveredCellInfo
    {
        public CoveredCellInfo(int left, int right)
        {
            Left = left;
            Right = right;
        }

        public int Left { get; }

        public int Right { get; }
    }

    public class GroupColumnDescription
    {
        /// <summary>Property of the items the records are grouped by.</summary>
        public string ColumnName { get; set; } = string.Empty;
    }
}
