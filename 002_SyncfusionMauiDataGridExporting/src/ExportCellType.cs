namespace Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    /// Represents the cell type of the exported row.
    /// </summary>
    public enum ExportCellType
    {
        /// <summary>
        /// Indicates the HeaderCellType .
        /// </summary>
        HeaderCell,

        /// <summary>
        /// Indicates the RecordCellType .
        /// </summary>
        RecordCell,

        /// <summary>
        /// Indicates the GroupCaptionCellType .
        /// </summary>
        GroupCaptionCell,

        /// <summary>
        /// Indicates the TopTableSummaryCellType .
        /// </summary>
        TopTableSummaryCell,

        /// <summary>
        /// Indicates the BottomTableSummaryCellType .
        /// </summary>
        BottomTableSummaryCell,

        /// <summary>
        /// Indicates the IndentCellType .
        /// </summary>
        IndentCell,

        /// <summary>
        /// Indicates the GroupSummaryCellType .
        /// </summary>
        GroupSummaryCell,

        /// <summary>
        /// Indicates the FixedTopUnboundCellType.
        /// </summary>
        FixedTopUnboundCell,

        /// <summary>
        /// Indicates the TopUnboundCellType.
        /// </summary>
        TopUnboundCell,

        /// <summary>
        /// Indicates the FixedBottomUnboundCellType.
        /// </summary>
        FixedBottomUnboundCell,

        /// <summary>
        /// Indicates the BottomUnboundCellType.
        /// </summary>
        BottomUnboundCell,

        /// <summary>
        /// Indicates the StackedHeaderCellType.
        /// </summary>
        StackedHeaderCell
    }
}
