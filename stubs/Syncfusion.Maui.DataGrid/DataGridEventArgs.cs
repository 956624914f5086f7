// Stand-in for the vendor's event argument types of SfDataGrid (Syncfusion.Maui.DataGrid): only the members this repository calls.
using Syncfusion.Maui.GridCommon.ScrollAxis;

namespace Syncfusion.Maui.DataGrid
{
    public class DataGridCellTappedEventArgs : EventArgs
    {
        internal DataGridCellTappedEventArgs(object? rowData)
        {
            RowData = rowData;
        }

        /// <summary>The item of the tapped row.</summary>
        public object? RowData { get; }
    }

    public class DataGridCellDoubleTappedEventArgs : EventArgs
    {
        internal DataGridCellDoubleTappedEventArgs(object? rowData)
        {
            RowData = rowData;
        }

        /// <summary>The item of the tapped row.</summary>
        public object? RowData { get; }
    }

    /// <summary>Asks for the height of a row; a handler that sets Height sets Handled too.</summary>
    public class DataGridQueryRowHeightEventArgs : EventArgs
    {
        private readonly Func<int, double> intrinsicHeight;

        internal DataGridQueryRowHeightEventArgs(int rowIndex, double height, Func<int, double> intrinsicHeight)
        {
            RowIndex = rowIndex;
            Height = height;
            this.intrinsicHeight = intrinsicHeight;
        }

        /// <summary>0 for the header row, then the shown rows in order.</summary>
        public int RowIndex { get; }

        public double Height { get; set; }

        public bool Handled { get; set; }

        /// <summary>The height the row's content needs, and no less than the grid's row height.</summary>
        public double GetIntrinsicRowHeight(int rowIndex)
        {
            return intrinsicHeight(rowIndex);
        }
    }

    public class DataGridAutoGeneratingColumnEventArgs : EventArgs
    {
        internal DataGridAutoGeneratingColumnEventArgs(DataGridColumn column)
        {
            Column = column;
        }

        /// <summary>The column about to be added; a handler may change it.</summary>
        public DataGridColumn Column { get; }

        /// <summary>Set to leave the column out.</summary>
        public bool Cancel { get; set; }
    }
}
