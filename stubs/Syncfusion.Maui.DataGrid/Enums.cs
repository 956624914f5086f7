// Stand-in for the vendor's Syncfusion.Maui.DataGrid enumerations: only the values this repository uses.
namespace Syncfusion.Maui.DataGrid
{
    /// <summary>How a column without a width of its own is sized.</summary>
    public enum ColumnWidthMode
    {
        /// <summary>A fixed default width.</summary>
        None,

        /// <summary>The width of its content.</summary>
        Auto,

        /// <summary>The width of its content; the last column takes the rest.</summary>
        AutoLastColumnFill,

        /// <summary>An equal share of the grid's width.</summary>
        Fill,
    }

    public enum DataGridSelectionMode
    {
        None,
        Single,
        SingleDeselect,
        Multiple,
    }

    public enum DataGridSortingMode
    {
        None,
        Single,
        Multiple,
    }

    public enum AutoGenerateColumnsMode
    {
        /// <summary>Only the columns the caller adds.</summary>
        None,

        /// <summary>A text column is added for each property of the items that no column maps, again whenever the items change.</summary>
        Reset,
    }

    public enum GroupingMode
    {
        Single,
        Multiple,
    }

    /// <summary>Whether a column's records are grouped by their display text or their value.</summary>
    public enum DataReflectionMode
    {
        Display,
        Value,
    }

    public enum SummaryRowPosition
    {
        Top,
        Bottom,
    }
}
