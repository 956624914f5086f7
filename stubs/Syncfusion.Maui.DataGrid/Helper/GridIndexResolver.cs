// Stand-in for the vendor's GridIndexResolver (Syncfusion.Maui.DataGrid.Helper): only the members this repository calls.
namespace Syncfusion.Maui.DataGrid.Helper
{
    /// <summary>
    /// Converts column and row positions to grid indexes. A grid grouped in Multiple mode has one
    /// indent column per grouping level before its columns; rows run: header rows, fixed-top unbound rows, top
    /// table summaries, top unbound rows, records and captions, bottom unbound rows, bottom table
    /// summaries, fixed-bottom unbound rows.
    /// </summary>
    public static class GridIndexResolver
    {
        /// <summary>Number of indent columns.</summary>
        public static int ResolveToStartColumnIndex(SfDataGrid dataGrid)
        {
            return dataGrid.GroupingMode == GroupingMode.Multiple ? dataGrid.GroupColumnDescriptions.Count : 0;
        }

        public static int ResolveToScrollColumnIndex(SfDataGrid dataGrid, int columnIndex)
        {
            return columnIndex + ResolveToStartColumnIndex(dataGrid);
        }

        public static int ResolveUnboundRowToRowIndex(SfDataGrid dataGrid, DataGridUnboundRow unboundRow)
        {
            int Unbound(DataGridUnboundRowPosition position) => dataGrid.UnboundRows.Count(row => row.Position == position);
            int Summaries(SummaryRowPosition position) => dataGrid.TableSummaryRows.Count(row => row.Position == position);

            var view = dataGrid.View;
            int body = view == null ? 0 : view.Records.Count + CountGroups(view.Groups);
            int top = Unbound(DataGridUnboundRowPosition.FixedTop) + Summaries(SummaryRowPosition.Top);
            int bottom = top + Unbound(DataGridUnboundRowPosition.Top) + body;
            int first = dataGrid.StackedHeaderRows.Count + 1 + unboundRow.Position switch
            {
                DataGridUnboundRowPosition.FixedTop => 0,
                DataGridUnboundRowPosition.Top => top,
                DataGridUnboundRowPosition.Bottom => bottom,
                _ => bottom + Unbound(DataGridUnboundRowPosition.Bottom) + Summaries(SummaryRowPosition.Bottom),
            };
            return first + dataGrid.UnboundRows.Where(row => row.Position == unboundRow.Position).ToList().IndexOf(unboundRow);
        }

        private static int CountGroups(IReadOnlyList<Syncfusion.Maui.Data.Group>? groups)
        {
            return groups == null ? 0 : groups.Sum(group => 1 + CountGroups(group.Groups));
        }
    }
}
