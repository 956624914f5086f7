using System;
using Syncfusion.Maui.Data;
using Syncfusion.Pdf.Grid;

namespace Syncfusion.Maui.DataGrid.Exporting
{

    /// <summary>
    /// Represents the event arguments for PDF cell exporting operations in the DataGrid, 
    /// providing access to information about how a cell is being processed during the export process. 
    /// This class is part of the DataGrid's export functionality, providing a way to interact with cell export events.
    /// <para></para>
    /// </summary>
    /// <remarks>
    /// The <see cref="DataGridCellPdfExportingEventArgs"/> class is an <see cref="EventArgs"/> subclass 
    /// used in the context of the DataGrid's PDF export functionality. 
    /// It provides critical information about how cells are being exported, including details about the cell type, 
    /// associated PDF grid cell, cell value, column name, associated record, and row data.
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
    /// to closely control and customize the PDF export process at the cell level, 
    /// tailoring the exported content to specific needs or requirements.</remarks>
    public sealed class DataGridCellPdfExportingEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridCellPdfExportingEventArgs"/> class.
        /// </summary>
        /// <param name="pdfGridCell">The PDF grid cell.</param>
        /// <param name="exportCellType">Type of the export cell.</param>
        /// <param name="cellValue">The cell value.</param>
        /// <param name="columnName">Name of the column.</param>
        public DataGridCellPdfExportingEventArgs(PdfGridCell pdfGridCell, ExportCellType exportCellType, object cellValue, string columnName)
        {
            // This form leaves Record and RowData null, which applies to cells with no backing
            // record.
            this.PdfGridCell = pdfGridCell;
            this.CellType = exportCellType;
            this.CellValue = cellValue;
            this.ColumnName = columnName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridCellPdfExportingEventArgs" /> class.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <param name="pdfGridCell">The PDF grid cell.</param>
        /// <param name="exportCellType">Type of the export cell.</param>
        /// <param name="cellValue">The cell value.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="rowData">The values of the current exported row.</param>
        public DataGridCellPdfExportingEventArgs(RecordEntry record, PdfGridCell pdfGridCell, ExportCellType exportCellType, object cellValue, string columnName, object rowData = null)
        {
            // rowData defaults to null, so RowData can be null here even when a record is
            // supplied.
            this.PdfGridCell = pdfGridCell;
            this.CellType = exportCellType;
            this.CellValue = cellValue;
            this.ColumnName = columnName;
            this.Record = record;
            this.RowData = rowData;
        }

        /// <summary>
        /// Gets PdfGridCell instance in which the exporting event occurs.
        /// </summary>


        public PdfGridCell PdfGridCell
        {
            get;
            private set;
        }

        /// <summary>
        /// Getsthe type of the cell in which the exporting event occurs
        /// </summary>        
        public ExportCellType CellType
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the cell value.
        /// </summary>
        /// <value>
        /// CellValue as <see cref="object"/>.
        /// </value>
        public object CellValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        /// <value>
        /// ColumnName as <see cref="string"/>.
        /// </value>
        public string ColumnName
        {
            get;
            private set;
        }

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
