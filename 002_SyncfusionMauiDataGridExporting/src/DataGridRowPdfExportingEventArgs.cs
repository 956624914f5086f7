using System;
using Syncfusion.Maui.Data;
using Syncfusion.Pdf.Grid;

namespace Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    /// Represents the event arguments for PDF row exporting operations in the DataGrid, 
    /// providing access to information about how a row is being processed during the export process. 
    /// This class is part of the DataGrid's export functionality, providing a way to interact with row export events.
    /// </summary>
    public sealed class DataGridRowPdfExportingEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridRowPdfExportingEventArgs" /> class.
        /// </summary>
        /// <param name="pdfRow">The PDFRow instance.</param>
        /// <param name="pdfGrid">The PDFGrid instance.</param>
        /// <param name="exportRowType">Type of the export row.</param>
        /// <param name="exportCellStyle">Style of the exported cell.</param>
        public DataGridRowPdfExportingEventArgs(PdfGridRow pdfRow, PdfGrid pdfGrid, ExportRowType exportRowType, PdfGridCellStyle exportCellStyle)
        {
            // The row style is assigned here, before any handler runs, so a handler can read or
            // override exportCellStyle.
            this.PdfGrid = pdfGrid;
            this.RowType = exportRowType;
            this.PdfRow = pdfRow;
            // exportCellStyle is applied to the row as given, even when it is null.
            this.PdfRow.Style = exportCellStyle;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridRowPdfExportingEventArgs"/> class.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <param name="pdfRow">The PDF row.</param>
        /// <param name="pdfGrid">The PDF grid.</param>
        /// <param name="exportRowType">Type of the export row.</param>
        /// <param name="exportCellStyle">Style of the export cell.</param>
        /// <param name="rowData">The values of the current exported row.</param>
        public DataGridRowPdfExportingEventArgs(RecordEntry record, PdfGridRow pdfRow, PdfGrid pdfGrid, ExportRowType exportRowType, PdfGridCellStyle exportCellStyle, object rowData = null)
        {
            // As in the other constructor, exportCellStyle is applied to the row here.
            this.PdfGrid = pdfGrid;
            this.RowType = exportRowType;
            this.PdfRow = pdfRow;
            this.PdfRow.Style = exportCellStyle;
            this.Record = record;
            this.RowData = rowData;
        }

        /// <summary>
        /// Gets PdfGridRow instance in which the  exporting event occurs.
        /// </summary>
        public PdfGridRow PdfRow
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets PdfGrid instance in which the exporting event occurs.
        /// </summary>
        public PdfGrid PdfGrid
        {
            get;
            private set;
        }

        /// <summary>
        /// Getsthe type of the row in which the  exporting event occurs
        /// </summary>
        public ExportRowType RowType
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
    }
}
