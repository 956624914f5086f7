using System;
using System.Collections.Generic;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;

namespace Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    /// Provides the option to do customization while exporting the <see cref="SfDataGrid.View"/> to PDF.
    /// </summary>   
    public class DataGridPdfExportingOption
    {
        #region Fields

        /// <summary>
        /// Stores the PdfDocument instance.
        /// </summary>
        private PdfDocument pdfdocument;

        /// <summary>
        /// Stores the collection that holds the columns to be exported.
        /// </summary>
        private IEnumerable<DataGridColumn> columns;
        /// <summary>
        /// Set by the exporter rather than by callers; this class does not read it.
        /// </summary>
        internal SummaryRowPosition TableSummaryPosition;
        internal PdfGridCellStyle IndentCellStyle;
        /// <summary>
        /// The names listed here are column MappingName values. Changing the list after export has
        /// begun has no effect on this class itself.
        /// </summary>
        private List<string> excludedColumns = new List<string>();
        private bool canRepeatHeaders = true;
        private bool canExportColumnWidth = true;
        private bool canExportRowHeight = true;
        /// <summary>
        /// When this is true, row heights follow the cell content instead of the grid height.
        /// </summary>
        private bool canAutoFitRowHeight = false;
        /// <summary>
        /// Used only when a column has no width of its own. PDF sizes are in points.
        /// </summary>
        private float defaultColumnWidth = 50;
        /// <summary>
        /// Used only when a row has no height of its own.
        /// </summary>
        private float defaultRowHeight = 50;
        private bool canExportGroups = true;
        private bool canFitAllColumnsInOnePage = false;
        private bool canApplyGridStyle = false;
        private bool canExportHeader = true;
        private bool canExportAllPages = false;
        private bool canExportTableSummary = true;
        /// <summary>
        /// Both draws horizontal and vertical lines; None draws neither.
        /// </summary>
        private GridLineType gridLineType = GridLineType.Both;
        /// <summary>
        /// When true, switch cells are handled by SwitchColumnExportingController as read-only
        /// checkbox fields.
        /// </summary>
        private bool canExportSwitchColumnAsFormFields = true;
        private bool canExportGroupSummary = true;
        private bool canExportStackedHeaders = false;
        private bool canExportUnboundRows = false;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the value to specify whether to export unbound rows added in <see cref="SfDataGrid"/>. The default value is false.
        /// </summary>
        public bool CanExportUnboundRows
        {
            get { return canExportUnboundRows; }
            set
            {
                canExportUnboundRows = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to export the stacked headers added in the <see cref="SfDataGrid.StackedHeaderRows"/>. The default value is false.
        /// </summary>
        public bool CanExportStackedHeaders
        {
            get { return canExportStackedHeaders; }
            set
            {
                canExportStackedHeaders = value;
            }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether the Switch column data is exported as Form Fields. The default value is true.
        /// </summary>
        public bool CanExportSwitchColumnAsFormFields
        {
            get
            { return canExportSwitchColumnAsFormFields; }
            set
            {
                canExportSwitchColumnAsFormFields = value;
            }
        }

        /// <summary>
        /// Gets or sets the PdfGridCellStyle that applies to the exported stack headers.
        /// </summary>
        public PdfGridCellStyle StackedHeaderStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the PdfGridCellStyle to record cells that will be applied to PDF grid object.
        /// </summary>
        public PdfGridCellStyle RecordStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the style to apply to the caption summary row.
        /// </summary>
        public PdfGridCellStyle GroupCaptionStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the PdfGridCellStyle to header cells that will be applied to PDF grid object.
        /// </summary>
        public PdfGridCellStyle HeaderStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the PdfGridCellStyle to the top table summary.
        /// </summary>
        public PdfGridCellStyle TopTableSummaryStyle
        {
            get;
            set;
        }

        /// <summary>
        ///  Gets or sets the PdfGridCellStyle to the bottom table summary.
        /// </summary>
        public PdfGridCellStyle BottomTableSummaryStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the style to apply to the unbound rows.
        /// </summary>
        public PdfGridCellStyle UnboundRowStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value that indicates whether to repeat exported headers for each pages or not. The default value is true.
        /// </summary>
        public bool CanRepeatHeaders
        {
            get { return canRepeatHeaders; }
            set
            {
                canRepeatHeaders = value;
            }
        }

        /// <summary>
        /// Gets or sets the collection that holds the excluded column's MappingName. Columns defines in this collection will be excluded while exporting.
        /// </summary>
        public List<string> ExcludedColumns
        {
            // This returns the live list, so callers can add names directly. Setting null replaces
            // the list with null.
            get { return excludedColumns; }
            set { excludedColumns = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating whether to export the width of the column to PDF. The default value is true.
        /// </summary>
        public bool CanExportColumnWidth
        {
            get
            {
                return canExportColumnWidth;
            }
            set
            {
                canExportColumnWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether to export the height of the row to PDF. The default value is true.
        /// </summary>
        public bool CanExportRowHeight
        {
            get { return canExportRowHeight; }
            set
            {
                canExportRowHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether to automatically set the height to exported rows based on its content. The default value is false.
        /// </summary>
        public bool CanAutoFitRowHeight
        {
            get { return canAutoFitRowHeight; }
            set
            {
                canAutoFitRowHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether to export groups and its summaries while exporting.
        /// </summary>
        public bool CanExportGroups
        {
            get { return canExportGroups; }
            set
            {
                canExportGroups = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether to export table summaries while exporting.
        /// </summary>
        public bool CanExportTableSummary
        {
            get { return canExportTableSummary; }
            set
            {
                canExportTableSummary = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether to export all pages while exporting.
        /// </summary>
        public bool CanExportAllPages
        {
            get { return canExportAllPages; }
            set
            {
                canExportAllPages = value;
            }
        }

        /// <summary>
        /// Gets or sets th value indicating whether to fit all the columns in a single page while exporting.
        /// </summary>
        public bool CanFitAllColumnsInOnePage
        {
            get { return canFitAllColumnsInOnePage; }
            set
            {
                canFitAllColumnsInOnePage = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether to export DataGrid styles to PDF.
        /// </summary>
        public bool CanApplyGridStyle
        {
            get { return canApplyGridStyle; }
            set
            {
                canApplyGridStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating if the headers to be exported to PDF or not. The default value is true.
        /// </summary>
        public bool CanExportHeader
        {
            get { return canExportHeader; }
            set
            {
                canExportHeader = value;
            }
        }

        /// <summary>
        /// Gets or sets the default column width that will be applied while exporting if there is no width for the column in DataGrid. The default value is 50f.
        /// </summary>        
        public float DefaultColumnWidth
        {
            get { return defaultColumnWidth; }
            set
            {
                // No range check is made, so a zero or negative width is stored as given.
                defaultColumnWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the default row height that will be applied while exporting if there is no height for the row in DataGrid. The default value is 50f.
        /// </summary>
        public float DefaultRowHeight
        {
            get { return defaultRowHeight; }
            set
            {
                // No range check is made, so a zero or negative height is stored as given.
                defaultRowHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets the PdfDocument object.
        /// </summary>
        public PdfDocument PdfDocument
        {
            get { return pdfdocument; }
            // When this is null, the exporter is left to supply its own document; this class does
            // not create one.
            set { pdfdocument = value; }
        }

        /// <summary>
        /// Gets or sets the grid line type.
        /// </summary>
        public GridLineType GridLineType
        {
            get { return gridLineType; }
            set { gridLineType = value; }
        }

        /// <summary>
        /// Gets or sets the collection of columns to be exported.
        /// </summary>
        public IEnumerable<DataGridColumn> Columns 
        {
            get 
            { 
                return columns; 
            }
            // Only the exporter assigns the columns; callers can read them but not replace them.
            internal set
            {
                columns = value;
            }
        }

        /// <summary>
        /// Gets or sets the start page index of a PDF document.
        /// </summary>
        public int StartPageIndex { get; set; }

        /// <summary>
        /// Gets or sets the start point of a PDF page.
        /// </summary>
        public PointF StartPoint { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to export group summary at <see cref="GroupCaptionStyle"/>. The default value is true.
        /// </summary>
        public bool CanExportGroupSummary
        {
            get { return canExportGroupSummary; }
            set
            {
                canExportGroupSummary = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="PdfGridCellStyle"/> that will be applied to group summary ans caption summary.
        /// </summary>
        public PdfGridCellStyle GroupSummaryStyle
        {
            get;
            set;
        }

        

        /// <summary>
        /// Internal row counter for the exporter; this class never changes it.
        /// </summary>
        internal int RowIndex
        {
            get;
            set;
        }

        #endregion
        #region Deprecated members

        /// <summary>
        /// Gets or sets the collection that holds the excluded column's MappingName. Columns defnies in this collection will be excluded while exporting.
        /// </summary>
        [Obsolete("This property has been deprecated. Please use ExcludedColumns instead.")]
        public List<string> ExcludeColumns
        {
            // Forwards to ExcludedColumns, so both names read and write the same list.
            get { return ExcludedColumns; }
            set { ExcludedColumns = value; }
        }

        #endregion
    }
}
