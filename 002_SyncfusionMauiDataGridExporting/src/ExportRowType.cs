namespace Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    ///  Represents the type of row in the exported DataGrid.
    /// </summary>
    public enum ExportRowType
    {
        /// <summary>
        /// Indicates the RecordRowType .
        /// </summary>
        RecordRow,

        /// <summary>
        /// Indicates the CaptionSummaryRowType .
        /// </summary>
        CaptionSummaryRow,

        /// <summary>
        /// Indicates the TopTableSummaryRowType .
        /// </summary>
        TopTableSummaryRow,

        /// <summary>
        /// Indicates the BottomTableSummaryRowType .
        /// </summary>
        BottomTableSummaryRow,

        /// <summary>
        /// Indicates the GroupSummaryRowType .
        /// </summary>
        GroupSummaryRow,

        /// <summary>
        /// Indicates the UnboundRowType.
        /// </summary>
        UnboundRow
    }
}
