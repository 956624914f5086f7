using System;

using Syncfusion.Maui.Data;
using Syncfusion.XlsIO;

namespace Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    /// Represents the event arguments for Excel row exporting operations in the DataGrid, 
    /// providing access to information about how a row is being processed during the export process. 
    /// This class is part of the DataGrid's export functionality, providing a way to interact with row export events.
    /// </summary>
    public sealed class DataGridRowExcelExportingEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridRowExcelExportingEventArgs" /> class.
        /// </summary>
        /// <param name="rowRange">The row range.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="exportRowType">Type of the export row.</param>
        public DataGridRowExcelExportingEventArgs(IRange rowRange, IWorksheet worksheet, ExportRowType exportRowType)
        {
            // This form leaves Record and RowData null, for rows such as summaries that have no
            // record behind them.
            this.Worksheet = worksheet;
            this.RowType = exportRowType;
            this.Range = rowRange;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridRowExcelExportingEventArgs"/> class.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <param name="rowRange">The row range.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="exportRowType">Type of the export row.</param>
        /// <param name="rowData">The values of the current exported row.</param>
        public DataGridRowExcelExportingEventArgs(RecordEntry record, IRange rowRange, IWorksheet worksheet, ExportRowType exportRowType, object rowData = null)
        {
            // rowData defaults to null, so RowData can be null here even when a record is
            // supplied.
            this.Worksheet = worksheet;
            this.RowType = exportRowType;
            this.Range = rowRange;
            this.Record = record;
            this.RowData = rowData;
        }

        /// <summary>
        /// Gets the range of the current row.
        /// </summary>
        /// <value>
        /// The range.
        /// </value>
        public IRange Range { get; private set; }

        /// <summary>
        /// Gets the worksheet of the current row.
        /// </summary>
        /// <value>
        /// The worksheet.
        /// </value>
        public IWorksheet Worksheet { get; private set; }

        /// <summary>
        /// Gets the type of the current row.
        /// </summary>
        /// <value>
        /// Type of the row.
        /// </value>
        public ExportRowType RowType { get; private set; }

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
