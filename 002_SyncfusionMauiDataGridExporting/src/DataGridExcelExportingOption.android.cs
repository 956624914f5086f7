using Syncfusion.XlsIO;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Maui.DataGrid.Exporting
{
    public partial class DataGridExcelExportingOption
    {
        /// <summary>
        /// Determines the position of the table summary rows being exported.
        /// </summary>
        internal SummaryRowPosition TableSummaryPosition;

        /// <summary>
        /// The Excel worksheet to which the grid is exported.
        /// </summary>
        private IWorksheet sheet;

        /// <summary>
        /// The columns of the DataGrid.
        /// </summary>
        private IEnumerable<DataGridColumn> columns;

        /// <summary>
        /// Determines whether to allow grouping header outlining in Excel exported worksheet.
        /// </summary>
        private bool canAllowOutlining = false;

        /// <summary>
        /// Determines the Microsoft excel file format.
        /// </summary>
        private ExcelVersion excelVersion = ExcelVersion.Excel2013;

        /// <summary>
        /// Determines the column index from which the grid is to be exported .
        /// </summary>
        private int startColumnIndex = 1;

        /// <summary>
        /// Determines the row index from which the grid is to be exported .
        /// </summary>
        private int startRowIndex = 1;

        /// <summary>
        /// Row index in Excel sheet .
        /// </summary>
        private int excelRowIndex = 1;

        /// <summary>
        /// Column index in Excel sheet .
        /// </summary>
        private int excelColumnIndex = 1;

        /// <summary>
        /// Determines whether to apply DataGrid style in Excel exported worksheet.
        /// </summary>
        private bool canApplyGridStyle = false;

        /// <summary>
        /// Determines whether the grouping captions and its summaries has to be exported or not .
        /// </summary>
        private bool canExportGroups = true;

        /// <summary>
        /// Defines whether the DataGrid header has to be exported as well as its summaries , if exists.
        /// </summary>
        private bool canExportHeader = true;

        /// <summary>
        /// Determines whether allow sorting and filtering in Excel exported worksheet.
        /// </summary>
        private bool canAllowSortingandFiltering = false;

        /// <summary>
        /// Determines in which format the worksheet is to be exported .
        /// </summary>
        private ExportMode exportMode = ExportMode.Text;

        /// <summary>
        /// Enable or disable whether the column width is to be exported or not . 
        /// </summary>
        private bool canExportColumnWidth = true;

        /// <summary>
        /// Enable or disable whether the row height of the DataGrid has to be exported or not .
        /// </summary>
        private bool canExportRowHeight = true;

        /// <summary>
        /// Enable or disable whether all pages or current page has to be exported to Excel worksheet .
        /// </summary>
        private bool canExportAllPages = true;

        /// <summary>
        /// Determines whether the footer has to be exported or not .
        /// </summary>
        private bool canExportTableSummary = true;

        /// <summary>
        /// Default column width of the DataGrid .
        /// </summary>
        private int defaultColumnWidth = 50;

        /// <summary>
        /// Default row height of the DataGrid .
        /// </summary>
        private int defaultRowHeight = 50;

        /// <summary>
        /// Determines the property names of the column which has to be excluded .
        /// </summary>
        private List<string> excludeColumns = new List<string>();

        /// <summary>
        /// Determine whether the group summary values has to be exported or not .
        /// </summary>
        private bool canExportGroupSummary = true;

        /// <summary>
        /// Defines whether the stacked headers in DataGrid header has to be exported as well as its summaries , if exists.
        /// </summary>
        private bool canExportStackedHeaders = false;

        /// <summary>
        /// Determines whether to export unbound rows present below the summary or not.
        /// </summary>
        private bool canExportUnboundRows = false;
    }
}
