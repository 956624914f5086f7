using System;
using Syncfusion.Maui.Data;
using Syncfusion.XlsIO;

namespace Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    /// 	<para>
    /// Represents the event arguments for Excel cell exporting operations in the DataGrid, 
    /// providing access to information about how a cell is being processed during the export process. 
    /// This class is part of the DataGrid's export functionality, providing a way to interact with cell export events.
    /// </para>
    /// </summary>
    /// <remarks>
    /// The <see cref="DataGridCellExcelExportingEventArgs"/> class is an <see cref="EventArgs"/> subclass 
    /// used in the context of the DataGrid's Excel export functionality. 
    /// It provides critical information about how cells are being exported, including details about the cell type, 
    /// range, value, column name, associated record, and row data.
    /// This can be useful in various contexts such as:
    /// <list type="bullet">
    /// <item>
    /// <description>Customizing the appearance or formatting of individual cells during the export process.</description>
    /// </item>
    /// <item>
    /// <description>Gaining insight into the data being exported on a per-cell basis.</description>
    /// </item>
    /// <item>
    /// <description>Implementing custom logic or actions based on the values or properties of exported cells.</description>
    /// </item>
    /// </list>
    /// By providing direct access to the exported cell's data and context, this class allows developers 
    /// to closely control and customize the Excel export process at the cell level, 
    /// tailoring the exported content to specific needs or requirements.
    /// </remarks>
    public sealed class DataGridCellExcelExportingEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridCellExcelExportingEventArgs" /> class.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <param name="exportRange">The export range.</param>
        /// <param name="exportCellType">Type of the export cell.</param>
        /// <param name="cellValue">The cell value.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="rowData">The values of the current exported row.</param>
        public DataGridCellExcelExportingEventArgs(RecordEntry record, IRange exportRange, ExportCellType exportCellType, object cellValue, string columnName, object rowData = null)
        {
            // Record and RowData are set only by this constructor, so cells that have no record,
            // such as header cells, leave both as null.
            CellType = exportCellType;
            Range = exportRange;
            CellValue = cellValue;
            ColumnName = columnName;
            Record = record;
            RowData = rowData;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridCellExcelExportingEventArgs" /> class.
        /// </summary>
        /// <param name="exportRange">The export range.</param>
        /// <param name="exportCellType">Type of the export cell.</param>
        /// <param name="cellValue">The cell value.</param>
        /// <param name="columnName">Name of the column.</param>
        public DataGridCellExcelExportingEventArgs(IRange exportRange, ExportCellType exportCellType, object cellValue, string columnName)
        {
            // This form leaves Record and RowData null; callers must check for null before using
            // them.
            CellType = exportCellType;
            Range = exportRange;
            CellValue = cellValue;
            ColumnName = columnName;
        }

        /// <summary>
        /// Getsthe type of the cell in which the exporting event occurs
        /// </summary>
        /// <value>
        /// CellType as <see cref="ExportCellType"/>.
        /// </value>
        public ExportCellType CellType { get; private set; }

        /// <summary>
        /// Gets the range of the current cell.
        /// </summary>
        /// <value>
        /// Range as <see cref="IRange"/>.
        /// </value>
        public IRange Range { get; private set; }

        /// <summary>
        /// Gets or sets the cell value.
        /// </summary>
        /// <value>
        /// CellValue as <see cref="object"/>.
        /// </value>
        public object CellValue { get; set; }

        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        /// <value>
        /// ColumnName as <see cref="string"/>.
        /// </value>
        public string ColumnName { get; private set; }

        /// <summary>
        /// Gets the record.
        /// </summary>
        /// <value>
        /// Record of the row in which the exporting event occurs.
        /// </value>
        public RecordEntry Record { get; private set; }

        /// <summary>
        /// Gets the values of the row.
        /// </summary>
        /// <value>
        /// RowData as <see cref="object"/>.
        /// </value>
        public object RowData { get; private set; }

        /// <summary>
        /// getOrSet if the grids handles the exporting event. The default value is false.
        /// </summary>
        /// <value>
        ///   <c>true</c> if handled; otherwise, <c>false</c>.
        /// </value>
        public bool Handled { get; set; }
    }
}
