// Stand-in for the vendor's RowColumnIndex (Syncfusion.Maui.GridCommon.ScrollAxis): only the members this repository calls.
namespace Syncfusion.Maui.GridCommon.ScrollAxis
{
    /// <summary>A cell of the grid: row 0 is the header row.</summary>
    public struct RowColumnIndex
    {
        public RowColumnIndex(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }
    }
}
