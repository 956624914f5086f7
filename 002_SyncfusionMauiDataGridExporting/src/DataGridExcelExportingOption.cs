using System.Collections.Generic;
using System.Linq;
using Syncfusion.XlsIO;

namespace Syncfusion.Maui.DataGrid.Exporting
{
    public partial class DataGridExcelExportingOption
    {
        /// <summary>
        /// Sets no options of its own; every setting starts from its field initializer, for example
        /// the start row and column at 1, the default width and height at 50, and the export mode
        /// at Text.
        /// </summary>
        public DataGridExcelExportingOption()
        {
        }

        /// <summary>
        /// Gets or sets whether to export unbound rows present below the summary or not .Default value is false.
        /// </summary>
        public bool CanExportUnboundRows
        {
            // Unbound rows are exported only when this is true, and it defaults to false, so they
            // are skipped unless a caller opts in.
            get { return canExportUnboundRows; }
            set { canExportUnboundRows = value; }
        }

        /// <summary>
        /// Gets or sets whether to export stacked headers to Excel or not. Default value is false . 
        /// </summary>
        public bool CanExportStackedHeaders
        {
            get { return canExportStackedHeaders; }
            set { canExportStackedHeaders = value; }
        }

        /// <summary>
        /// Gets or sets whether to allow grouping header outlining in Excel exported worksheet or not. Default value is false. 
        /// </summary>
        public bool CanAllowOutlining
        {
            get { return canAllowOutlining; }
            set { canAllowOutlining = value; }
        }

        /// <summary>
        /// Gets or sets Microsoft excel file format.The default value is Microsoft excel 2013.
        /// </summary>
        public ExcelVersion ExcelVersion
        {
            get { return excelVersion; }
            set { excelVersion = value; }
        }

        /// <summary>
        /// Gets or sets column index from where export has to be started in Excel file .The default value is 1.
        /// </summary>
        public int StartColumnIndex
        {
            // The index is 1-based, in line with worksheet row and column numbering, which is why
            // the default is 1 rather than 0.
            get { return startColumnIndex; }
            set { startColumnIndex = value; }
        }

        /// <summary>
        /// Getssor sets row  index from where export has to be started in Excel file .The default value is 1.
        /// </summary>
        public int StartRowIndex
        {
            // The index is 1-based and marks the first worksheet row used; header and stacked
            // header rows, if exported, start here.
            get { return startRowIndex; }
            set { startRowIndex = value; }
        }

        /// <summary>
        /// Gets or sets whether to apply grid style to exported excel worksheet or not. Default value is false.
        /// </summary>
        public bool CanApplyGridStyle
        {
            get { return canApplyGridStyle; }
            set { canApplyGridStyle = value; }
        }

        /// <summary>
        /// Gets or sets whether to export the grouping captions and its summaries or not . This is used to specify whether to export the records alone or with caption summaries. Default value is true.
        /// </summary>
        public bool CanExportGroups
        {
            get { return canExportGroups; }
            set { canExportGroups = value; }
        }

        /// <summary>
        /// Gets or sets whether to export the header to excel or not .By default the value is true , indicatig the grid header is exported .
        /// </summary>
        public bool CanExportHeader
        {
            get { return canExportHeader; }
            set { canExportHeader = value; }
        }

        /// <summary>
        /// Gets or sets whether filtering and sorting has to be applied to the exported worksheet .
        /// </summary>
        public bool CanAllowSortingAndFiltering
        {
            get { return canAllowSortingandFiltering; }
            set { canAllowSortingandFiltering = value; }
        }

        /// <summary>
        /// <para>Gets or sets the data export mode. Default value is <see cref="ExportMode.Text"/>.</para>
        /// <para><see cref="ExportMode.Value"/> - exports original value to the cell.</para>
        /// <para><see cref="ExportMode.Text"/> - exports displayed text of the cell.
        /// </para>
        /// </summary>
        public ExportMode ExportMode
        {
            // Value writes the underlying cell object, while Text writes the displayed string, so
            // number and date formats only matter in Value mode.
            get { return exportMode; }
            set { exportMode = value; }
        }

        /// <summary>
        /// Gets or sets the column names to be excluded from Exporting .
        /// </summary>
        public List<string> ExcludedColumns
        {
            // The getter returns the same list instance, so adding names to it changes this option
            // in place. Setting null is not guarded, and later Contains calls on it would then
            // throw.
            get { return excludeColumns; }
            set { excludeColumns = value; }
        }

        /// <summary>
        /// Gets or sets whether to export all pages or current page of the DataGrid .
        /// </summary>
        public bool CanExportAllPages
        {
            get { return canExportAllPages; }
            set { canExportAllPages = value; }
        }

        /// <summary>
        /// Gets or sets whether table summary has to be exported to Excel or not .
        /// </summary>
        public bool CanExportTableSummary
        {
            get { return canExportTableSummary; }
            set { canExportTableSummary = value; }
        }

        /// <summary>
        /// Gets or sets whether column width has to be exported to Excel or not .Default value is true.
        /// </summary>
        public bool CanExportColumnWidth
        {
            get { return canExportColumnWidth; }
            set { canExportColumnWidth = value; }
        }

        /// <summary>
        /// Gets or sets whether row height has to be exported to Excel or not . Default value is true.
        /// </summary>
        public bool CanExportRowHeight
        {
            get { return canExportRowHeight; }
            set { canExportRowHeight = value; }
        }

        /// <summary>
        /// Gets or sets the default column width of the DataGrid .Default value is 50.
        /// </summary>
        public int DefaultColumnWidth
        {
            // Used only when the column width is not taken from the grid; no range is enforced, so
            // zero or negative values pass through unchanged.
            get { return defaultColumnWidth; }
            set { defaultColumnWidth = value; }
        }

        /// <summary>
        /// Gets or sets the default row height of the DataGrid .Default value is 50.
        /// </summary>
        public int DefaultRowHeight
        {
            // No range is enforced on this setter; zero or negative values are stored as given.
            get { return defaultRowHeight; }
            set { defaultRowHeight = value; }
        }

        /// <summary>
        /// Gets or sets the excel worksheet .
        /// </summary>
        public IWorksheet Sheet
        {
            get { return sheet; }
            // Only the exporter assigns the sheet, so callers can read the worksheet being written
            // but cannot swap it.
            internal set { sheet = value; }
        }

        /// <summary>
        /// Gets or sets the Excel row index .
        /// </summary>
        public int ExcelRowIndex
        {
            get { return excelRowIndex; }
            // This is the write cursor the exporter advances while it writes rows, and it is
            // exposed read-only to callers.
            internal set { excelRowIndex = value; }
        }

        /// <summary>
        /// Gets or sets the Excel column index .
        /// </summary>
        public int ExcelColumnIndex
        {
            get { return excelColumnIndex; }
            // This is the column cursor the exporter advances while it writes cells, and it is
            // exposed read-only to callers.
            internal set { excelColumnIndex = value; }
        }

        /// <summary>
        /// Gets or sets the columns in the DataGrid .
        /// </summary>
        public IEnumerable<DataGridColumn> Columns
        {
            get { return columns; }
            // The exporter sets this internally; it is null until an export assigns it.
            internal set { columns = value; }
        }

        /// <summary>
        /// Gets or sets the style for exported record rows.
        /// </summary>
        public DataGridExportCellStyle RecordStyle { get; set; }

        /// <summary>
        /// Gets or sets the style for exported group caption rows.
        /// </summary>
        public DataGridExportCellStyle GroupCaptionStyle { get; set; }

        /// <summary>
        /// Gets or sets the style for exported grid header rows.
        /// </summary>
        public DataGridExportCellStyle HeaderStyle { get; set; }

        /// <summary>
        /// Gets or sets the style for exported top table summary rows.
        /// </summary>
        public DataGridExportCellStyle TopTableSummaryStyle { get; set; }

        /// <summary>
        /// Gets or sets the style for exported bottom table summary rows.
        /// </summary>
        public DataGridExportCellStyle BottomTableSummaryStyle { get; set; }

        /// <summary>
        /// Gets or sets whether the group summary values has to be exported to Excel or not . Default is true.
        /// </summary>
        public bool CanExportGroupSummary
        {
            get { return canExportGroupSummary; }
            set { canExportGroupSummary = value; }
        }

        /// <summary>
        /// Gets or sets the style for exported group summary rows.
        /// </summary>
        public DataGridExportCellStyle GroupSummaryStyle { get; set; }

        /// <summary>
        /// Gets or sets the style for exported stacked header rows.
        /// </summary>
        public DataGridExportCellStyle StackedHeaderStyle { get; set; }

        /// <summary>
        /// Gets or sets the style for exported unbound rows.
        /// </summary>
        public DataGridExportCellStyle UnboundRowStyle { get; set; }
    }
}
