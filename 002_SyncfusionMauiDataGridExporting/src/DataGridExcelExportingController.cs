/*
 * Writes an SfDataGrid's view into an XlsIO worksheet in the order the grid shows it. That order
 * is stacked and column headers, unbound rows and table summaries, then a body of records, all
 * pages of a paged view, or nested groups with caption and group summary rows. Each entry point
 * first obtains a sheet, then CreateExcelWorkSheet fixes the exported column list and clamps the
 * start indices before any row writer runs. All writers share one DataGridExcelExportingOption
 * whose ExcelRowIndex is a row cursor that each writer advances past the rows it fills.
 * CellExporting and RowExporting let handlers alter values or styles as cells are written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Syncfusion.Drawing;
using Syncfusion.Maui.Data;
using Syncfusion.Maui.DataGrid.Helper;
using Syncfusion.Maui.GridCommon.ScrollAxis;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Interfaces;

namespace Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    /// Helps to export the <see cref="SfDataGrid" /> to Microsoft Excel.   
    /// </summary>
    public class DataGridExcelExportingController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridExcelExportingController" /> class.
        /// </summary>
        public DataGridExcelExportingController()
        {
        }
        #region Events

        /// <summary>
        /// This event occurs before exporting the cell to Excel.
        /// </summary>
        /// <example>
        /// 
        /// # [syntaxHighlighter](#tab/tabid-25)
        /// C#
        /// 
        /// <![CDATA[public MainPage()
        /// {
        ///     InitializeComponent();
        ///     dataGrid.ItemsSource = new EmployeeInfoRepository().GetEmployeeDetails();
        ///     DataGridExcelExportingController excelExportingController = new DataGridExcelExportingController();
        ///     excelExportingController.CellExporting += CellExporting;    
        /// }
        /// 
        /// private void CellExporting(object sender, DataGridCellExcelExportingEventArgs e)
        /// {
        ///     e.Handled = true;
        /// 
        ///     if (e.ExportCellType == ExportCellType.HeaderCell)
        ///     {
        ///        e.CellValue = e.ColumnName;
        ///     }
        /// 
        /// }]]>
        /// 
        /// </example>

        public event EventHandler<DataGridCellExcelExportingEventArgs>? CellExporting;

        /// <summary>
        /// This event occurs before exporting the row to Excel.
        /// </summary>
        /// <example>
        /// # [syntaxHighlighter](#tab/tabid-23)
        /// C#
        /// 
        /// ~~~
        /// public MainPage()
        /// {
        ///     InitializeComponent();
        ///     dataGrid.ItemsSource = new EmployeeInfoRepository().GetEmployeeDetails();
        /// 
        ///     DataGridExcelExportingController excelExportingController = new DataGridExcelExportingController();
        ///     excelExportingController.RowExporting += RowExporting;
        /// }
        /// 
        /// private void RowExporting(object sender, DataGridRowExcelExportingEventArgs e)
        /// {
        ///     if (e.ExportRowType == ExportRowType.RecordRow)
        ///     {
        ///         // Use e.Record as a DataObject
        ///         var record = e.Record as EmployeeInfo;
        /// 
        ///         // Getting PagedRecord columnValue
        ///         var color = (e.PagedRecord as EmployeeInfo).CellColor;
        /// 
        ///         if (record.PayGrade == "A")
        ///         {
        ///             e.Range.CellStyle.Color = Syncfusion.Drawing.Color.FromArgb(196, 189, 151);
        ///         }
        ///     }
        /// }
        /// ~~~
        /// </example>
        public event EventHandler<DataGridRowExcelExportingEventArgs>? RowExporting;

        #endregion

        #region Public methods

        /// <summary>
        /// Converts the view as excel document. This method will export only the visible view.
        /// </summary>
        /// <param name="dataGrid">The <see cref="SfDataGrid" /> that has to be exported.</param>
        /// <returns>Returns the Excel Document and stream of the MAUI DataGrid view.</returns>
        /// <example>
        /// # [syntaxHighlighter](#tab/tabid-21)
        /// C#
        /// 
        /// ~~~
        /// DataGridExcelExportingController excelExportingController = new DataGridExcelExportingController();
        /// var excelEngine = excelExportingController.ExportToExcel(this.dataGrid);
        /// var workBook = excelEngine.Excel.Workbooks[0];
        /// SaveAndLaunchExcel(workBook);
        /// 
        /// private async void SaveAndLaunchExcel(IWorkbook workbook)
        /// {
        ///     MemoryStream stream = new MemoryStream();
        ///     workbook.SaveAs(stream);
        ///     await SaveService.Save("NorthWind.xlsx", "application/msexcel", stream);
        /// }
        /// ~~~
        /// </example>
        public ExcelEngine ExportToExcel(SfDataGrid dataGrid)
        {
            // Exports the grid's current View with a fresh option object. A new ExcelEngine with a
            // one-sheet workbook is created on each call, and the caller reads the workbook from
            // engine.Excel.Workbooks[0] to save it.
            return ExportToExcel(dataGrid, dataGrid.View, new DataGridExcelExportingOption());
        }

        /// <summary>
        /// Converts the view as excel document using the export options. The exported columns can be alone specified in export options.
        /// </summary>
        /// <param name="dataGrid">The <see cref="SfDataGrid"/> that has to be exported.</param>
        /// <param name="exportOption">The <see cref="DataGridExcelExportingOption"/>to configure the excel exporting.</param>
        /// <returns>Returns the Excel Document and stream of the MAUI DataGrid view.</returns>
        /// <example>
        /// C#
        /// DataGridExcelExportingController excelExportingController = new DataGridExcelExportingController();
        /// var excelEngine = excelExportingController.ExportToExcel(this.dataGrid,exportOption);
        /// var workBook = excelEngine.Excel.Workbooks[0];
        /// SaveAndLaunchExcel(workBook);
        ///
        /// private async void SaveAndLaunchExcel(IWorkbook workbook)
        /// {
        ///     MemoryStream stream = new MemoryStream();
        ///     workbook.SaveAs(stream);
        ///     await SaveService.Save("NorthWind.xlsx", "application/msexcel", stream);
        /// }
        /// </example>
        public ExcelEngine ExportToExcel(SfDataGrid dataGrid, DataGridExcelExportingOption exportOption)
        {
            // Follows the same path as the overload above but uses the caller's options. The
            // option object is written to during the export: Sheet, Columns, ExcelRowIndex,
            // ExcelColumnIndex and possibly CanExportGroups change. Reusing one instance for a
            // second call therefore continues on the first call's sheet, from where its row cursor
            // stopped.
            return ExportToExcel(dataGrid, dataGrid.View, exportOption);
        }

        /// <summary>
        /// Converts the only selected items in view as excel document using the export options. The exported columns can be alone specified in export options.
        /// </summary>
        /// <param name="dataGrid">The <see cref="SfDataGrid" /> that has to be exported.</param>
        /// <param name="selectedItems">The selected rows of <see cref="SfDataGrid" /> to be exported.</param>      
        /// <param name="exportOption">The <see cref="DataGridExcelExportingOption"/>to configure the excel exporting.</param>
        /// <returns>Returns the Excel Document and stream of the MAUI DataGrid selected items.</returns>
        /// <example>
        /// C#
        /// DataGridExcelExportingController excelExportingController = new DataGridExcelExportingController();
        /// var excelEngine = excelExportingController.ExportToExcel(this.dataGrid,this.dataGrid.SelectedItems);
        /// var workBook = excelEngine.Excel.Workbooks[0];
        /// SaveAndLaunchExcel(workBook);
        ///
        /// private async void SaveAndLaunchExcel(IWorkbook workbook)
        /// {
        ///     MemoryStream stream = new MemoryStream();
        ///     workbook.SaveAs(stream);
        ///     await SaveService.Save("NorthWind.xlsx", "application/msexcel", stream);
        /// }
        /// </example>
        public ExcelEngine ExportToExcel(SfDataGrid dataGrid, ObservableCollection<object>selectedItems, DataGridExcelExportingOption? exportOption = null)
        {
            // A null option falls back to defaults here, so the selected-rows path never sees null
            // further down. An empty selectedItems collection still yields an engine holding an
            // empty workbook, because the workbook is created before the emptiness check returns.
            exportOption ??= new DataGridExcelExportingOption();
            return ExportSelectedRowsToExcel(dataGrid, selectedItems, exportOption);

        }

        /// <summary>
        /// Converts the view as excel document using the export options.
        /// </summary>
        /// <param name="dataGrid">The <see cref="SfDataGrid" /> that has to be exported.</param>
        /// <param name="collectionView">The <see cref="Syncfusion.Maui.Data.ICollectionViewAdv" /> to be exported.</param>
        /// <param name="exportingOption">The <see cref="DataGridExcelExportingOption" />to configure the excel exporting.</param>
        /// <param name="worksheet">The worksheet to be exported.</param>
        /// <returns>Returns the Excel WorkSheet and stream of the MAUI DataGrid view.</returns>
        public IWorksheet ExportToExcel(SfDataGrid dataGrid, ICollectionViewAdv collectionView,
            DataGridExcelExportingOption exportingOption, IWorksheet worksheet)
        {
            // Pointing the option at the caller's sheet before exporting makes
            // CreateExcelWorkSheet and every writer target it. No ExcelEngine is created here, so
            // the workbook holding this sheet stays with the caller. The same option instance now
            // remembers this sheet for later calls.
            exportingOption.Sheet = worksheet;
            this.ExportExcelToWorkSheet(dataGrid, collectionView, exportingOption);
            return worksheet;
        }

        /// <summary>
        /// Creates the engine and sets its default file version from the option. A one-sheet
        /// workbook is created, and its first sheet stored back into the option, only when the
        /// option has no Sheet yet. Otherwise the existing sheet is kept, no workbook is created in
        /// the new engine, and the export lands in whatever workbook owns that sheet.
        /// </summary>
        internal ExcelEngine CreateExcelEngineAndWorkBook(DataGridExcelExportingOption exportingOption)
        {
            //Initialize the excel engine.
            ExcelEngine excelEngine = new ();
            IApplication application = excelEngine.Excel;
            application.DefaultVersion = exportingOption.ExcelVersion;

            IWorksheet workSheet;
            if (exportingOption.Sheet == null)
            {
                //Create a workbook with a worksheet.
                IWorkbook workbook = application.Workbooks.Create(1);
                workbook.Version = exportingOption.ExcelVersion;

                //The first worksheet object in the worksheets collection is accessed.
                workSheet = workbook.Worksheets[0];
                exportingOption.Sheet = workSheet;
            }
            else
            {
                workSheet = exportingOption.Sheet;
            }

            return excelEngine;
        }

        /// <summary>
        /// Converts the view as excel document using the export options.
        /// </summary>
        /// <param name="dataGrid">The <see cref="SfDataGrid" /> that has to be exported.</param>
        /// <param name="collectionView">The <see cref="Syncfusion.Maui.Data.ICollectionViewAdv" /> to be exported.</param>
        /// <param name="exportingOption">The <see cref="DataGridExcelExportingOption" />to configure the excel exporting.</param>
        /// <returns>Returns the Excel Document and stream of the MAUI DataGrid view.</returns>
        public ExcelEngine ExportToExcel(SfDataGrid dataGrid, ICollectionViewAdv collectionView,
            DataGridExcelExportingOption exportingOption)
        {
            // The engine and sheet must exist before ExportExcelToWorkSheet, since
            // CreateExcelWorkSheet reads exportingOption.Sheet without a null check.
            var excelEngine = this.CreateExcelEngineAndWorkBook(exportingOption);
            ExportExcelToWorkSheet(dataGrid, collectionView, exportingOption);
            return excelEngine;
        }

        /// <summary>
        /// Selected-rows counterpart of the view export. The sheet setup is the same, but only rows
        /// whose data is in selectedItems are written. No unbound rows, table summaries, groups or
        /// auto filter are produced on this path.
        /// </summary>
        internal ExcelEngine ExportSelectedRowsToExcel(SfDataGrid dataGrid, ObservableCollection<object> selectedItems,DataGridExcelExportingOption exportingOption)
        {
            var excelEngine = this.CreateExcelEngineAndWorkBook(exportingOption);
            ExportSelectedRowsToWorkSheet(dataGrid, selectedItems, exportingOption);
            return excelEngine;
        }

        /// <summary>
        /// Prepares the sheet and writes the header block. Every export path calls it first, and
        /// the writers after it rely on the Columns list and the clamped indices it sets. If no
        /// column survives exclusion it returns before widths and headers, and both callers then
        /// stop as well.
        /// </summary>
        internal void CreateExcelWorkSheet(SfDataGrid dataGrid, DataGridExcelExportingOption exportOption)
        {
            // The below block set default excel options to hide unwanted content in exported document.
            exportOption.Sheet.PageSetup.IsSummaryColumnRight = false;
            // Both outline flags are cleared before any row is written. Summary columns of an
            // outline then sit to the left and summary rows above their details, which puts the
            // expand control of a group outlined later on its caption row, written above the
            // grouped records.
            exportOption.Sheet.PageSetup.IsSummaryRowBelow = false;

            //This block handle and args if the user export without using the provided options 
            if (exportOption.ExcelRowIndex < exportOption.StartRowIndex)
            {
                // Indices below the start values are raised to them, while indices already past
                // them are kept; this is how a reused option continues lower on the same sheet.
                // Example: ExcelRowIndex 0 with StartRowIndex 1 becomes 1, while ExcelRowIndex 12
                // stays 12.
                exportOption.ExcelRowIndex = exportOption.StartRowIndex;
            }

            if (exportOption.ExcelColumnIndex < exportOption.StartColumnIndex)
            {
                exportOption.ExcelColumnIndex = exportOption.StartColumnIndex;
            }

            // If exported columns are added in ExportingOptions then it will be applied here filtering only bind column
            exportOption.Columns = dataGrid.Columns.Where(column => !exportOption.ExcludedColumns.Contains(column.MappingName));

            // Return if the column collection is empty
            if (exportOption.Columns.Count() == 0)
            {
                return;
            }

            if (exportOption.CanExportColumnWidth)
            {
                // Grid widths are copied column by column starting at ExcelColumnIndex, while the
                // other branch gives the whole block one default width. Example: three exported
                // columns starting at sheet column 2 fill columns 2, 3 and 4.
                SetColumnWidth(dataGrid, exportOption.Columns, exportOption.Sheet, exportOption.ExcelColumnIndex, exportOption.ExcludedColumns);
            }
            else
            {
                exportOption.Sheet.SetColumnWidthInPixels(exportOption.ExcelColumnIndex, exportOption.Columns.Count(), exportOption.DefaultColumnWidth);
            }

            if (exportOption.CanExportHeader)
            {
                // The header is the only row writer called here, so a sheet with no records still
                // gets its header, and the row cursor ends just below it.
                this.ExportHeaderToExcel(dataGrid, exportOption);
            }
        }

        internal void ExportExcelToWorkSheet(SfDataGrid dataGrid, ICollectionViewAdv collectionView,
            DataGridExcelExportingOption exportOption)
        {
            // Runs first to build the column list and the header; the check after it reads the
            // exportOption.Columns that this call assigned.
            this.CreateExcelWorkSheet(dataGrid, exportOption);

            // Stops after the header when the view is null, has no records, or has no column left
            // after exclusion. In that case no unbound rows, summaries or filter are written
            // either.
            if (!(collectionView != null && collectionView.Records.Count != 0)
                || exportOption.Columns.Count() == 0)
            {
                return;
            }

            // The calls below fix the sheet layout from top to bottom: fixed-top unbound rows, top
            // table summaries, top unbound rows, the body, bottom unbound rows, bottom table
            // summaries, then fixed-bottom unbound rows. Each block starts at the current
            // ExcelRowIndex and leaves it on the row after its last row, so moving a call moves
            // that block in the sheet.
            if (exportOption.CanExportUnboundRows)
            {
                // Fixed-top rows are requested as position Top with belowSummary false and are
                // written before the top table summary. The later Top call passes true and so
                // follows the summary.
                if (dataGrid.UnboundRows.Any(x => x.Position == DataGridUnboundRowPosition.FixedTop))
                {
                    this.ExportUnboundRowsToExcel(dataGrid, collectionView, exportOption.Sheet, exportOption,
                        DataGridUnboundRowPosition.Top, false);
                }
            }


            if (exportOption.CanExportTableSummary)
            {
                // TableSummaryPosition is shared state: ExportTableSummariesToExcel reads it to
                // choose which summary rows and which style to use, so it is set right before each
                // call.
                exportOption.TableSummaryPosition = SummaryRowPosition.Top;
                this.ExportTableSummariesToExcel(dataGrid, collectionView, exportOption.Sheet, exportOption);
            }

            if (exportOption.CanExportUnboundRows)
            {
                if (dataGrid.UnboundRows.Any(x => x.Position == DataGridUnboundRowPosition.Top))
                {
                    this.ExportUnboundRowsToExcel(dataGrid, collectionView, exportOption.Sheet, exportOption,
                        DataGridUnboundRowPosition.Top, true);
                }
            }

            // pagedView is null for any view that is not a PagedCollectionView, and the all-pages
            // branch below is then skipped.
            PagedCollectionView? pagedView = collectionView as PagedCollectionView;

            // Groups take precedence over paging only when CanExportGroup allows it, which never
            // happens for a paged view with CanExportAllPages set; that case falls through to the
            // paged branch.
            if (this.CanExportGroup(collectionView, exportOption))
            {
                this.ExportGroupsToExcel(dataGrid, collectionView, exportOption);
            }
            else if (exportOption.CanExportAllPages && pagedView != null)
            {
                // Turning CanExportGroups off writes back to the caller's option object, so it
                // stays off for any later export that reuses it.
                exportOption.CanExportGroups = false;

                // Without on-demand paging the items come from the view's internal list. That list
                // is passed as pagedRecords with records null, so ExportRecordsToExcel takes its
                // paged branch. With on-demand paging the view's current Records are written
                // instead.
                if (!pagedView.UseOnDemandPaging)
                {
                    var pagedRecords = pagedView.GetInternalList();
                    this.ExportRecordsToExcel(dataGrid, null, exportOption, pagedRecords);
                    pagedRecords = null;
                    pagedView = null;
                }
                else
                {
                    this.ExportRecordsToExcel(dataGrid, collectionView.Records, exportOption, null);
                }
            }
            else
            {
                // Default path: the records currently in the view, in view order, one sheet row
                // each.
                this.ExportRecordsToExcel(dataGrid, collectionView.Records, exportOption, null);
            }

            if (exportOption.CanExportUnboundRows)
            {
                if (dataGrid.UnboundRows.Any(x => x.Position == DataGridUnboundRowPosition.Bottom))
                {
                    this.ExportUnboundRowsToExcel(dataGrid, collectionView, exportOption.Sheet, exportOption,
                        DataGridUnboundRowPosition.Bottom, false);
                }
            }

            if (exportOption.CanExportTableSummary)
            {
                // Bottom summaries are written after the bottom unbound rows. The position flag is
                // switched just before the call so the shared method picks the bottom rows and
                // BottomTableSummaryStyle.
                exportOption.TableSummaryPosition = SummaryRowPosition.Bottom;
                this.ExportTableSummariesToExcel(dataGrid, collectionView, exportOption.Sheet, exportOption);
            }

            if (exportOption.CanAllowSortingAndFiltering)
            {
                // The filter area runs from StartRowIndex down to the current ExcelRowIndex, which
                // at this point is the row after the bottom summaries. Its columns run from
                // ExcelColumnIndex to the column numbered by the count of exported columns.
                // Fixed-bottom unbound rows start at that same cursor row once the filter range is
                // set.
                IRange filterRange = exportOption.Sheet.Range[exportOption.StartRowIndex, exportOption.ExcelColumnIndex, exportOption.ExcelRowIndex, exportOption.Columns.Count()];
                exportOption.Sheet.AutoFilters.FilterRange = filterRange;
            }

            if (exportOption.CanExportUnboundRows)
            {
                if (dataGrid.UnboundRows.Any(x => x.Position == DataGridUnboundRowPosition.FixedBottom))
                {
                    this.ExportUnboundRowsToExcel(dataGrid, collectionView, exportOption.Sheet, exportOption,
                        DataGridUnboundRowPosition.Bottom, true);
                }
            }
        }

        /// <summary>
        /// Writes only the selected data items. selectedItems.Contains uses the default equality
        /// comparer, so an item matches through its Equals. Headers come first through
        /// CreateExcelWorkSheet.
        /// </summary>
        internal void ExportSelectedRowsToWorkSheet(SfDataGrid dataGrid, ObservableCollection<object> selectedItems,DataGridExcelExportingOption exportOption)
        {
            //returns if no items are selected
            if (selectedItems.Count == 0) return;

            this.CreateExcelWorkSheet(dataGrid, exportOption);

            if (exportOption.Columns.Count() == 0)
            {
                return;
            }

            // dataGrid.View is read here rather than a view passed in, so the selection is matched
            // against the grid's own current view.
            var pagedView = dataGrid.View as PagedCollectionView;

            // Without on-demand paging, and with all pages exported, the selected items are taken
            // from the records of every page. The other branch filters the records in the view.
            if (pagedView != null && !pagedView.UseOnDemandPaging && exportOption.CanExportAllPages)
            {
                exportOption.CanExportGroups = false;
                // Matching keeps the internal list's order, not the selection order. Example: with
                // an internal list A, B, C, D and D selected before B, the sheet still gets B then
                // D.
                var pagedRecords = pagedView.GetInternalList().Cast<object>().Where(item => selectedItems.Contains(item)).ToList();
                this.ExportRecordsToExcel(dataGrid, null, exportOption, pagedRecords);
                pagedRecords = null;
                pagedView = null;
            }
            else
            {
                // RecordsList is filled with the view's RecordEntry objects rather than raw data,
                // so each written row keeps its view entry for the RowExporting and CellExporting
                // arguments.
                RecordsList recordlist = new ();
                foreach (RecordEntry item in dataGrid.View.Records)
                {
                    if(selectedItems.Contains(item.Data)) recordlist.Add(item);
                }
                this.ExportRecordsToExcel(dataGrid, recordlist, exportOption, null);
            }
        }

        /// <summary>
        /// Writes a block of data rows from either records (view entries) or pagedRecords (raw
        /// items), starting at ExcelRowIndex and leaving the cursor one past the last row. Height,
        /// block style and per-column alignment are set for the whole block up front, then each row
        /// is filled cell by cell.
        /// </summary>
        internal void ExportRecordsToExcel(SfDataGrid dataGrid, IRecordsEntryList? records,
            DataGridExcelExportingOption exportOption, IEnumerable? pagedRecords = null)
        {
            IRange range;
            // pagedRecords is used only when it is an IList. Any other enumerable counts as 0 and
            // fails the paged branch's non-null check below, so nothing is written for it.
            IList? pagedrecord = (pagedRecords as IList);
            // records wins over pagedRecords for the count when both are given, so the height and
            // style block is sized by records. Example: 5 records at ExcelRowIndex 3 give sheet
            // rows 3 through 7.
            int recordCount = records != null ? records.Count : (pagedrecord != null ? pagedrecord.Count : 0);

            if (exportOption.CanExportRowHeight)
            {
                exportOption.Sheet.SetRowHeightInPixels(exportOption.ExcelRowIndex, recordCount, dataGrid.RowHeight);
            }
            else
            {
                exportOption.Sheet.SetRowHeightInPixels(exportOption.ExcelRowIndex, recordCount, exportOption.DefaultRowHeight);
            }

            range = exportOption.Sheet.Range[exportOption.ExcelRowIndex,
                exportOption.ExcelColumnIndex, exportOption.ExcelRowIndex + recordCount - 1, exportOption.Columns.Count()];

            // A RecordStyle from the options replaces the grid-derived style entirely;
            // CanApplyGridStyle is read only when no RecordStyle is set.
            if (exportOption.RecordStyle != null)
            {
                this.ApplyCellStyle(range, exportOption.RecordStyle);
            }
            else if (exportOption.CanApplyGridStyle)
            {
                this.ApplyCellStyle(range, new DataGridExportCellStyle()
                {
                    BackgroundColor = (dataGrid.DefaultStyle.RowBackground as SolidColorBrush)!.Color,
                    TextColor = dataGrid.DefaultStyle.RowTextColor,
                    BorderColor = dataGrid.DefaultStyle.GridLineColor,
                });
            }

            // The records branch runs unless pagedRecords is given and CanExportAllPages is on.
            // Every caller in this class passes exactly one of the two sources, so a non-null
            // records chooses this branch.
            if (records != null && (pagedRecords == null || !exportOption.CanExportAllPages))
            {
                for (int recordIndex = 0; recordIndex < records.Count; recordIndex++)
                {
                    // cellarea covers the current row and is handed to RowExporting as the row
                    // range. The cells themselves are addressed again one by one inside
                    // ExportRecordToExcel.
                    IRange cellarea = exportOption.Sheet.Range[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex, exportOption.ExcelRowIndex, exportOption.Columns.Count()];

                    // Alignment is set once, on the first record, over a full-height range for
                    // each column rather than cell by cell. This relies on records.Count being the
                    // block height fixed above.
                    if (recordIndex == 0)
                    {
                        for (int columnCellAlignment = 0; columnCellAlignment < exportOption.Columns.Count(); columnCellAlignment++)
                        {
                            IRange range1 = exportOption.Sheet.Range[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + columnCellAlignment, exportOption.ExcelRowIndex + records.Count - 1, exportOption.ExcelColumnIndex + columnCellAlignment];
                            this.SetColumnAlignment(exportOption.Columns.ElementAt(columnCellAlignment), ExportCellType.RecordCell, range1);
                        }
                    }

                    // The cursor moves only after the row is written, because ExportRecordToExcel
                    // and ExportCellValue address cells by the current ExcelRowIndex.
                    this.ExportRecordToExcel(dataGrid, records[recordIndex], cellarea, exportOption, null);
                    exportOption.ExcelRowIndex++;
                }
            }
            else if (pagedRecords != null && pagedrecord != null && exportOption.CanExportAllPages)
            {
                // record stays null unless records also holds an entry at this index. The callers
                // here pass records as null in this branch, so handlers get a null Record and
                // reach the data only through the paged record argument.
                RecordEntry? record = null;
                for (int index = 0; index < pagedrecord.Count; index++)
                {
                    IRange rowArea = exportOption.Sheet.Range[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex, exportOption.ExcelRowIndex, exportOption.Columns.Count()];

                    if (index == 0)
                    {
                        for (int columnCellAlignment = 0; columnCellAlignment < exportOption.Columns.Count(); columnCellAlignment++)
                        {
                            IRange range1 = exportOption.Sheet.Range[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + columnCellAlignment, exportOption.ExcelRowIndex + pagedrecord.Count - 1, exportOption.ExcelColumnIndex + columnCellAlignment];
                            this.SetColumnAlignment(exportOption.Columns.ElementAt(columnCellAlignment), ExportCellType.RecordCell, range1);
                        }
                    }
                    if (records != null && records.Count > index)
                    {
                        record = records[index];
                    }

                    this.ExportRecordToExcel(dataGrid, record, rowArea, exportOption, pagedrecord[index]);
                    exportOption.ExcelRowIndex++;
                    // Reset on each pass so a shorter records list cannot carry one row's entry
                    // over to the next index.
                    record = null;
                }
                pagedrecord = null;
            }
        }

        /// <summary>
        /// Writes the chosen unbound rows one per sheet row from ExcelRowIndex. The rows come from
        /// ExportingHelper.GetUnboundRows for the position and belowSummary flag, unless
        /// unBoundRows is passed, in which case that list replaces them. The style is applied to
        /// the first row's range only, before any row is written.
        /// </summary>
        protected void ExportUnboundRowsToExcel(SfDataGrid dataGrid, ICollectionViewAdv view,
            IWorksheet sheet, DataGridExcelExportingOption exportOption,
            DataGridUnboundRowPosition position,
            bool belowSummary, ObservableCollection<DataGridUnboundRow>? unBoundRows = null)
        {
            IEnumerable<DataGridUnboundRow> enumerable = ExportingHelper.GetUnboundRows(dataGrid, position, belowSummary);
            ExportCellType cellType;
            IRange range;

            enumerable = unBoundRows ?? enumerable;

            // The cell type comes from the position argument, not from each row's own Position.
            // Callers pass only Top or Bottom, so it is TopUnboundCell or BottomUnboundCell, which
            // SetColumnAlignment aligns like record cells.
            cellType = this.GetUnboundCellType(position);
            range = null;
            range = exportOption.Sheet.Range[exportOption.ExcelRowIndex,
                exportOption.ExcelColumnIndex, exportOption.ExcelRowIndex, exportOption.Columns.Count()];

            if (exportOption.UnboundRowStyle != null)
            {
                this.ApplyCellStyle(range, exportOption.UnboundRowStyle);
            }
            else if (exportOption.CanApplyGridStyle)
            {
                this.ApplyCellStyle(range, new DataGridExportCellStyle()
                {
                    BackgroundColor = (dataGrid.DefaultStyle.UnboundRowBackground as SolidColorBrush)!.Color,
                    TextColor = dataGrid.DefaultStyle.UnboundRowTextColor,
                    BorderColor = dataGrid.DefaultStyle.GridLineColor,
                });
            }

            foreach (DataGridUnboundRow unBoundRow in enumerable)
            {
                // ExcelColumnIndex is reset to StartColumnIndex before every unbound row, which
                // also sets the left edge for any writer that runs after this one.
                exportOption.ExcelColumnIndex = exportOption.StartColumnIndex;
                ExportCellType cellType1 = cellType;
                this.ExportUnboundRowToExcel(dataGrid, sheet, exportOption, unBoundRow, cellType1);
                exportOption.ExcelRowIndex++;
            }
        }

        /// <summary>
        /// Fills one unbound row: it sets the row height, clamps the cursor to the start indices,
        /// then writes each exported column's cell with the row's alignment. Advancing
        /// ExcelRowIndex is left to the caller.
        /// </summary>
        protected void ExportUnboundRowToExcel(SfDataGrid dataGrid, IWorksheet sheet,
            DataGridExcelExportingOption exportOption, DataGridUnboundRow gridUnboundRow, ExportCellType celltype)
        {
            if (exportOption.CanExportRowHeight)
            {
                exportOption.Sheet.SetRowHeightInPixels(exportOption.ExcelRowIndex, dataGrid.RowHeight);
            }
            else
            {
                exportOption.Sheet.SetRowHeightInPixels(exportOption.ExcelRowIndex, exportOption.DefaultRowHeight);
            }

            if (exportOption.ExcelRowIndex < exportOption.StartRowIndex)
            {
                exportOption.ExcelRowIndex = exportOption.StartRowIndex;
            }

            if (exportOption.ExcelColumnIndex < exportOption.StartColumnIndex)
            {
                exportOption.ExcelColumnIndex = exportOption.StartColumnIndex;
            }

            for (int columnIndex = 0; columnIndex < exportOption.Columns.Count(); columnIndex++)
            {
                IRange cellarea = exportOption.Sheet.Range[exportOption.ExcelRowIndex,
                    exportOption.ExcelColumnIndex + columnIndex];
                DataGridColumn column = exportOption.Columns.ElementAt(columnIndex);
                this.SetColumnAlignment(exportOption.Columns.ElementAt(columnIndex), celltype, cellarea);

                this.ExportUnboundRowCellToExcel(dataGrid, cellarea, exportOption, gridUnboundRow, column);
            }
        }

        /// <summary>
        /// Virtual, so a subclass can change how an unbound cell's value is obtained or written.
        /// The value is pulled by raising the grid's QueryUnboundRow with QueryData, after the
        /// column and row are converted to grid indices. A missing value becomes an empty string.
        /// </summary>
        protected virtual void ExportUnboundRowCellToExcel(SfDataGrid grid, IRange excelrange,
           DataGridExcelExportingOption excelExportingOptions, DataGridUnboundRow gridUnboundRow, DataGridColumn gridColumn)
        {
            DataGridUnboundRowEventArgs? args = null;
            EventHandler<DataGridCellExcelExportingEventArgs>? cellExporting = this.CellExporting;

            // The give column and the rowIndex both are scrolling bind column and row index.
            // So to get the unbound row collection using the QueryUnboundRow event, we need to convert the row index, 
            // because for non-scrolling range also, the unbound row should be return using QueryUnboundRow
            int columnIndex = GridIndexResolver.ResolveToScrollColumnIndex(grid, grid.Columns.IndexOf(gridColumn));
            int rowIndex = GridIndexResolver.ResolveUnboundRowToRowIndex(grid, gridUnboundRow);

            // args may be null, which is handled the same as a query that returned no value.
            args = grid.RaiseQueryUnboundRow(gridUnboundRow, DataGridUnboundActions.QueryData, null, gridColumn, gridColumn.CellType,new RowColumnIndex(rowIndex, columnIndex));

            object? value = args?.Value;
            string cellValue = value != null ? value.ToString()! : string.Empty;

            if (cellExporting != null)
            {
                // The cell type reported to handlers here comes from the row's own Position rather
                // than from the position the caller passed.
                DataGridCellExcelExportingEventArgs excelEventArgs = new DataGridCellExcelExportingEventArgs(excelrange,
                    this.GetUnboundCellType(gridUnboundRow.Position), cellValue, gridColumn.MappingName);
                cellExporting(grid, excelEventArgs);

                // Handled leaves the cell untouched, so a handler that sets Handled has to write
                // the range itself. Otherwise a non-null CellValue replaces the queried text
                // through ToString.
                if (excelEventArgs.Handled)
                    return;

                if (!excelEventArgs.Handled && excelEventArgs.CellValue != null)
                {
                    cellValue = excelEventArgs.CellValue.ToString()!;
                }
            }

            excelrange.Value = cellValue != null ? cellValue.ToString()! : string.Empty;
        }

        /// <summary>
        /// RowExporting fires before the cells are filled. It receives the row range, the sheet,
        /// the view entry (null on the all-pages path) and the raw paged item. Handlers may style
        /// the range; the values are written afterwards by ExportCellValue for each exported
        /// column.
        /// </summary>
        protected void ExportRecordToExcel(SfDataGrid dataGrid, RecordEntry? record, IRange rowRange,
          DataGridExcelExportingOption exportOption, object? pagedRecord = null)
        {
            // Invoke the row exporting event here
            if (this.RowExporting != null)
            {
                DataGridRowExcelExportingEventArgs excelRowEventArgs = new DataGridRowExcelExportingEventArgs(record!,
                      rowRange, exportOption.Sheet,ExportRowType.RecordRow, pagedRecord);
                this.RowExporting(dataGrid, excelRowEventArgs);
            }

            for (int columnIndex = 0; columnIndex < exportOption.Columns.Count(); columnIndex++)
            {
                IRange cellarea = exportOption.Sheet.Range[exportOption.ExcelRowIndex,
                    exportOption.ExcelColumnIndex + columnIndex];
                this.ExportCellValue(dataGrid, record, exportOption.Columns.ElementAt(columnIndex),
                    cellarea, exportOption, pagedRecord);
            }
        }

        /// <summary>
        /// Writes one cell according to the column kind, compared by exact type, so a subclass of a
        /// listed column type falls to the last branch. Checkbox columns become linked checkbox
        /// shapes, image columns become pictures, template columns write their bound value, unbound
        /// columns compute a value, and all other columns go through CalculateExcelCellValue.
        /// </summary>
        protected void ExportCellValue(SfDataGrid dataGrid, RecordEntry? record, DataGridColumn column, IRange cellArea,
           DataGridExcelExportingOption exportOption, object? pagedRecord = null)
        {
            // return if exported columns are added in ExportingOptions
            var columnIndex = ExportingHelper.GetColumnIndex(column, exportOption.Columns);
            object? recorddata = record != null ? record.Data : pagedRecord;

            // With no view entry and no paged item there is nothing to read, so the cell is left
            // blank without raising CellExporting.
            if (recorddata == null)
            {
                return;
            }

            if (column.GetType().Equals(typeof(DataGridCheckBoxColumn)))
            {
                bool cellValue = false;
                object? value = SfDataGridHelpers.GetCellValue(dataGrid, recorddata, column.MappingName);
                if (value != null)
                {
                    // Any value whose text is "true" in any letter case counts as checked. A bool
                    // true gives "True" and a string "TRUE" both become true, while null, "yes" or
                    // 1 stay unchecked.
                    cellValue = value.ToString()!.ToLower().Equals("true");
                }

                if (this.CellExporting != null)
                {
                    DataGridCellExcelExportingEventArgs excelEventArgs = new DataGridCellExcelExportingEventArgs(record!, cellArea,
                        ExportCellType.RecordCell, cellValue, column.MappingName, pagedRecord);
                    this.CellExporting(dataGrid, excelEventArgs);

                    // The handler's CellValue is cast to bool, so it must still hold a bool.
                    // Handled or a null value skips the shape and leaves the cell empty.
                    if (!excelEventArgs.Handled && excelEventArgs.CellValue != null)
                    {
                        var shape = exportOption.Sheet.CheckBoxes.AddCheckBox(exportOption.ExcelRowIndex,
                            exportOption.ExcelColumnIndex + columnIndex, 20, 75);
                        shape.CheckState = (bool)excelEventArgs.CellValue ? ExcelCheckState.Checked : ExcelCheckState.Unchecked;
                        shape.LinkedCell = exportOption.Sheet[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + columnIndex];
                    }
                }
                else
                {
                    // The checkbox is a shape added at the cell's position with size arguments 20
                    // and 75. LinkedCell ties its state to the same cell, so the cell carries the
                    // checked value.
                    var shape = exportOption.Sheet.CheckBoxes.AddCheckBox(exportOption.ExcelRowIndex,
                        exportOption.ExcelColumnIndex + columnIndex, 20, 75);
                    shape.CheckState = cellValue ? ExcelCheckState.Checked : ExcelCheckState.Unchecked;
                    shape.LinkedCell = exportOption.Sheet[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + columnIndex];
                }
            }
            else if (column.GetType().Equals(typeof(DataGridImageColumn)))
            {
                object? imageValue = SfDataGridHelpers.GetCellValue(dataGrid, recorddata, column.MappingName);
                // The raw value is also kept as a StreamImageSource, which
                // ExportingHelper.GetImagePath turns into a manifest resource name for the
                // embedded-resource branches.
                StreamImageSource? imageSourceExport = imageValue as StreamImageSource;
                if (imageValue != null)
                {
                    if (this.CellExporting != null)
                    {
                        DataGridCellExcelExportingEventArgs excelEventArgs = new
                            DataGridCellExcelExportingEventArgs(record!, cellArea, ExportCellType.RecordCell,
                            imageValue, column.MappingName, pagedRecord);
                        this.CellExporting(dataGrid, excelEventArgs);
                        if (!excelEventArgs.Handled && excelEventArgs.CellValue != null)
                        {
                            // Embedded images are looked up in the assembly of the record's own
                            // type, and a null stream leaves the cell empty. Width and height are
                            // each half the cell's row height, so a row height of 30 gives 15 by
                            // 15.
                            Assembly assemblyExport = recorddata.GetType().GetTypeInfo().Assembly;
                            Stream? imageStreamExport = assemblyExport.GetManifestResourceStream(ExportingHelper.GetImagePath(imageSourceExport!));
                            if (imageStreamExport != null)
                            {
                                exportOption.Sheet.Pictures.AddPicture(exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + columnIndex, imageStreamExport, (int)cellArea.RowHeight / 2, (int)cellArea.RowHeight / 2);
                                imageStreamExport.Flush();

                            }
                        }
                    }
                    else
                    {
                        Assembly assemblyExport = recorddata.GetType().GetTypeInfo().Assembly;
                        // A value whose string form contains "File" takes the file-image path;
                        // everything else is looked up as an embedded resource.
                        if (imageValue.ToString()!.Contains("File"))
                        {
                            Task<object?>? valueTask = SfDataGridHelpers.GetImageStream(dataGrid, imageValue as ImageSource);
                            // The stream is used only if GetImageStream's task has already
                            // completed when it returns. The task is not awaited, so an image
                            // still loading is skipped and its cell stays empty. The stream is
                            // read by reflection from SfDataGridHelpers' static ExportingStream
                            // field, not from the task result.
                            if (valueTask != null && valueTask.IsCompleted)
                            {
                                var streamField = typeof(SfDataGridHelpers).GetRuntimeFields()
                                    .FirstOrDefault(x => x.Name.Equals("ExportingStream"));
                                Stream? imageStreamExport = streamField?.GetValue(null) as Stream;
                                if (imageStreamExport != null)
                                {
                                    // On Android the picture is a fifth of the row height instead
                                    // of a half. A row height of 40 gives 8 by 8 there and 20 by
                                    // 20 elsewhere.
                                    if (DeviceInfo.Platform == DevicePlatform.Android)
                                    {
                                        exportOption.Sheet.Pictures.AddPicture(exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + columnIndex, imageStreamExport, (int)cellArea.RowHeight / 5, (int)cellArea.RowHeight / 5);
                                    }
                                    else
                                    {
                                        exportOption.Sheet.Pictures.AddPicture(exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + columnIndex, imageStreamExport, (int)cellArea.RowHeight / 2, (int)cellArea.RowHeight / 2);
                                    }
                                }
                                imageStreamExport = null;
                            }
                        }
                        else
                        {
                            Stream? imageStreamExport = assemblyExport.GetManifestResourceStream(ExportingHelper.GetImagePath(imageSourceExport!));
                            if (imageStreamExport != null)
                            {
                                exportOption.Sheet.Pictures.AddPicture(exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + columnIndex, imageStreamExport, (int)cellArea.RowHeight / 2, (int)cellArea.RowHeight / 2);
                                imageStreamExport.Flush();
                            }
                            imageStreamExport = null;
                        }
                    }
                }
                imageSourceExport = null;
                imageValue = null;
                // The static ExportingStream field is cleared after every image cell on every
                // branch, so a stream left by one image cannot be picked up by a later image cell.
                var exportingStreamField = typeof(SfDataGridHelpers).GetRuntimeFields()
                        .FirstOrDefault(x => x.Name.Equals("ExportingStream"));
                exportingStreamField?.SetValue(null, null);
            }
            else if (column.GetType().Equals(typeof(DataGridTemplateColumn)))
            {
                // Template cells export the bound property value, not the rendered template. Text
                // mode writes its ToString, and other modes go through ExportCellFormat for typed
                // values.
                object? templateValue = SfDataGridHelpers.GetCellValue(dataGrid, recorddata, column.MappingName);
                if (this.CellExporting != null)
                {
                    DataGridCellExcelExportingEventArgs excelEventArgs = new DataGridCellExcelExportingEventArgs(record!, cellArea,
                        ExportCellType.RecordCell, templateValue, column.MappingName, pagedRecord);
                    this.CellExporting(dataGrid, excelEventArgs);

                    if (!excelEventArgs.Handled && excelEventArgs.CellValue != null)
                    {
                        if (exportOption.ExportMode == ExportMode.Text)
                        {
                            cellArea.Text = excelEventArgs.CellValue.ToString();
                        }
                        else
                        {
                            this.ExportCellFormat(cellArea, excelEventArgs.CellValue, column);
                        }
                    }
                }
                else
                {
                    //Export the cell as text or its datavalue instead of DataTemplate
                    if (exportOption.ExportMode == ExportMode.Text)
                    {
                        // In Text mode a null template value becomes empty text. In the other mode
                        // null is passed on, and ExportCellFormat writes nothing because null
                        // matches none of its type checks.
                        cellArea.Text = templateValue != null ? templateValue.ToString() : string.Empty;
                    }
                    else
                    {
                        this.ExportCellFormat(cellArea, templateValue!, column);
                    }
                }
            }
            else if (column.GetType().Equals(typeof(DataGridUnboundColumn)))
            {
                // Unbound columns read their value through GetUnboundCellValue; the true flag
                // tells CalculateExcelCellValue to use it instead of the mapped property.
                this.CalculateExcelCellValue(dataGrid, record, column, cellArea, exportOption, true, pagedRecord);
            }
            else
            {
                this.CalculateExcelCellValue(dataGrid, record, column, cellArea, exportOption, false, pagedRecord);
            }
        }

        /// <summary>
        /// Writes a value with its Excel type, so numbers and dates stay numeric in the sheet. When
        /// the column has a Format, the number format comes from it through
        /// ExportingHelper.GetExcelNumberFormat.
        /// </summary>
        protected void ExportCellFormat(IRange cellArea, object cellValue, DataGridColumn gridColumn)
        {
            // Types not listed here are never written, so the cell stays empty.
            if (cellValue is bool)
            {
                cellArea.Boolean = (bool)cellValue;
            }
            else if (cellValue is string)
            {
                cellArea.Text = (string)cellValue;
            }
            else if (cellValue is double)
            {
                cellArea.NumberFormat = (gridColumn.Format != null ? ExportingHelper.GetExcelNumberFormat(cellValue, gridColumn.Format) : "0.0");
                cellArea.Number = (double)cellValue;
            }
            else if (cellValue is int)
            {
                //Added "0.0" as General as UK & US have different General number format values
                cellArea.NumberFormat = cellArea.NumberFormat = (gridColumn.Format != null ? ExportingHelper.GetExcelNumberFormat(cellValue, gridColumn.Format) : "0.0");
                cellArea.Number = (int)cellValue;
            }
            else if (cellValue is decimal || cellValue is float || cellValue is long)
            {
                cellArea.NumberFormat = (gridColumn.Format != null ? ExportingHelper.GetExcelNumberFormat(Convert.ToDouble(cellValue), gridColumn.Format) : "0.0");
                cellArea.Number = Convert.ToDouble(cellValue);
            }
            else if (cellValue is DateTime)
            {
                // Without a column Format, dates use the current culture's full date-time pattern,
                // so the format written depends on the culture the export runs under.
                cellArea.NumberFormat = (gridColumn.Format != null ? ExportingHelper.GetExcelNumberFormat(cellValue, gridColumn.Format) : System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern);
                cellArea.DateTime = (DateTime)cellValue;
            }
        }

        /// <summary>
        /// Writes the grid's table summary rows for the single position held in
        /// TableSummaryPosition, one sheet row each from ExcelRowIndex. It does nothing when the
        /// grid has no table summary rows, or none at that position. Row heights and style are set
        /// for the whole block before any row is filled.
        /// </summary>
        protected void ExportTableSummariesToExcel(SfDataGrid dataGrid, ICollectionViewAdv view, IWorksheet sheet,
            DataGridExcelExportingOption exportOption)
        {
            IEnumerable<DataGridSummaryRow> summaryRows;
            IRange? range = null;

            if (dataGrid.TableSummaryRows.Count == 0)
            {
                return;
            }

            if (exportOption.TableSummaryPosition == SummaryRowPosition.Top)
            {
                summaryRows = dataGrid.TableSummaryRows.Where((DataGridTableSummaryRow row) =>
                       row != null && row.Position == SummaryRowPosition.Top);
            }
            else
            {
                summaryRows = dataGrid.TableSummaryRows.Where((DataGridTableSummaryRow row) =>
                       row != null && row.Position == SummaryRowPosition.Bottom);
            }

            if (summaryRows.Count() == 0)
            {
                return;
            }
            if (exportOption.CanExportRowHeight)
            {
                exportOption.Sheet.SetRowHeightInPixels(exportOption.ExcelRowIndex, summaryRows.Count(), dataGrid.RowHeight);
            }
            else
            {
                exportOption.Sheet.SetRowHeightInPixels(exportOption.ExcelRowIndex, summaryRows.Count(), exportOption.DefaultRowHeight);
            }

            // The block spans from ExcelRowIndex down by the number of matching rows; for example,
            // 2 bottom rows with the cursor at 10 cover rows 10 and 11.
            range = exportOption.Sheet[
                    exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex,
                          exportOption.ExcelRowIndex + summaryRows.Count() - 1, exportOption.Columns.Count()];

            if (exportOption.TableSummaryPosition == SummaryRowPosition.Top)
            {
                if (exportOption.TopTableSummaryStyle != null)
                {
                    this.ApplyCellStyle(range, exportOption.TopTableSummaryStyle);
                }
                else if (exportOption.CanApplyGridStyle)
                {
                    this.ApplyCellStyle(range, new DataGridExportCellStyle()
                    {
                        BackgroundColor = (dataGrid.DefaultStyle.RowBackground as SolidColorBrush)!.Color,
                        TextColor = dataGrid.DefaultStyle.RowTextColor,
                        BorderColor = dataGrid.DefaultStyle.GridLineColor,
                    });
                }
            }
            else
            {
                if (exportOption.BottomTableSummaryStyle != null)
                {
                    this.ApplyCellStyle(range, exportOption.BottomTableSummaryStyle);
                }
                else if (exportOption.CanApplyGridStyle)
                {
                    this.ApplyCellStyle(range, new DataGridExportCellStyle()
                    {
                        BackgroundColor = (dataGrid.DefaultStyle.RowBackground as SolidColorBrush)!.Color,
                        TextColor = dataGrid.DefaultStyle.RowTextColor,
                        BorderColor = dataGrid.DefaultStyle.GridLineColor,
                    });
                }
            }

            for (int index = 0; index < summaryRows.Count(); index++)
            {
                // Each grid summary row is matched by reference to its computed entry in the
                // view's TableSummaries, and that entry supplies the values for the display text.
                SummaryRecordEntry? summaryRecordEntry = view.Records.TableSummaries.FirstOrDefault(record => record.SummaryRow == summaryRows.ToList()[index]);
                IRange cellArea = exportOption.Sheet.Range[exportOption.ExcelRowIndex,
                    exportOption.ExcelColumnIndex, exportOption.ExcelRowIndex, exportOption.Columns.Count()];

                // As with records, alignment is set for the whole block on the first row. The cell
                // type is taken from that first entry's position, which all rows here share
                // because they were filtered by one position.
                if (index == 0)
                {
                    for (int columnAlignment = 0; columnAlignment < exportOption.Columns.Count(); columnAlignment++)
                    {
                        IRange range1 = exportOption.Sheet[
                           exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + columnAlignment,
                             exportOption.ExcelRowIndex + summaryRows.Count() - 1,
                             exportOption.ExcelColumnIndex + columnAlignment];
                        this.SetColumnAlignment(exportOption.Columns.ElementAt(columnAlignment), ((summaryRecordEntry!.SummaryRow as DataGridTableSummaryRow)!.Position == SummaryRowPosition.Top ? ExportCellType.TopTableSummaryCell : ExportCellType.BottomTableSummaryCell), range1);
                    }
                }

                this.ExportTableSummaryToExcel(dataGrid, view, sheet, cellArea, exportOption, summaryRecordEntry!);
                exportOption.ExcelRowIndex++;
            }

            range = null;
            summaryRows = null;
        }

        /// <summary>
        /// Writes one table summary row. RowExporting fires first with the row range, then the
        /// method writes either one merged cell with the whole-row text or one cell per summary
        /// column at that column's resolved position.
        /// </summary>
        protected void ExportTableSummaryToExcel(SfDataGrid dataGrid, ICollectionViewAdv view, IWorksheet sheet,
            IRange rowArea, DataGridExcelExportingOption exportOption, SummaryRecordEntry summaryRecordEntry)
        {
            IRange range;
            string summaryDisplayValue;

            //Invoke row exporting event here
            if (this.RowExporting != null)
            {
                DataGridRowExcelExportingEventArgs excelRowEventArgs =
                    new DataGridRowExcelExportingEventArgs(rowArea, exportOption.Sheet,
                        (summaryRecordEntry.SummaryRow as DataGridTableSummaryRow)!.Position == SummaryRowPosition.Top
                            ? ExportRowType.TopTableSummaryRow
                            : ExportRowType.BottomTableSummaryRow);
                this.RowExporting(dataGrid, excelRowEventArgs);
            }

            if (summaryRecordEntry.SummaryRow.ShowSummaryInRow)
            {
                // The merge counts every grid column in dataGrid.Columns, excluded ones included,
                // from ExcelColumnIndex. For example, 5 grid columns starting at column 1 merge
                // columns 1 through 5.
                sheet.Range[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex,
                    exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + dataGrid.Columns.Count - 1].Merge();

                summaryDisplayValue = SummaryCreator.GetSummaryDisplayTextForRow(summaryRecordEntry, view, null);
                range = sheet.Range[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex];

                this.ExportTableSummaryCellToExcel(dataGrid, range,
                    (summaryRecordEntry.SummaryRow as DataGridTableSummaryRow)!.Position == SummaryRowPosition.Top ? ExportCellType.TopTableSummaryCell : ExportCellType.BottomTableSummaryCell, summaryDisplayValue, string.Empty, exportOption);
            }
            else
            {
                foreach (DataGridSummaryColumn summaryColumn in summaryRecordEntry.SummaryRow.SummaryColumns)
                {
                    DataGridColumn? column = dataGrid.Columns.FirstOrDefault(s => s.MappingName == summaryColumn.MappingName);
                    // ResolveSummaryColumnIndex maps the summary column's MappingName to an offset
                    // from ExcelColumnIndex, and a negative result skips that summary column.
                    int index = ExportingHelper.ResolveSummaryColumnIndex(dataGrid, summaryColumn.MappingName, new List<string>());
                    if (index < 0)
                    {
                        continue;
                    }

                    range = sheet.Range[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + index];
                    // The thin inner border is drawn across the row from sheet column 1 to the
                    // grid's column count, regardless of ExcelColumnIndex, and is drawn again for
                    // each summary column in the row.
                    IRange summaryBorderRange = exportOption.Sheet.Range[exportOption.ExcelRowIndex, 1, 
                        exportOption.ExcelRowIndex,dataGrid.Columns.Count];
                    summaryBorderRange.BorderInside(ExcelLineStyle.Thin, Color.Transparent);//To add default border to all top/bottom table summary
                    summaryDisplayValue = SummaryCreator.GetSummaryDisplayText(summaryRecordEntry, column!.MappingName, view);

                    this.ExportTableSummaryCellToExcel(dataGrid, range,
                        (summaryRecordEntry.SummaryRow as DataGridTableSummaryRow)!.Position == SummaryRowPosition.Top ? ExportCellType.TopTableSummaryCell : ExportCellType.BottomTableSummaryCell,
                        summaryDisplayValue, column.MappingName, exportOption);
                }
            }
            range = null;
            summaryDisplayValue = null;
        }

        /// <summary>
        /// The table, caption and group variants all forward unchanged to ExportSummaryCellToExcel;
        /// handlers tell the summary kinds apart through exportCellType.
        /// </summary>
        protected void ExportTableSummaryCellToExcel(SfDataGrid dataGrid, IRange summaryRange, ExportCellType exportCellType, string summaryDisplayText, string columnName, DataGridExcelExportingOption exportOption)
        {
            this.ExportSummaryCellToExcel(dataGrid, summaryRange, exportCellType, summaryDisplayText, columnName, exportOption);
        }

        protected void ExportCaptionSummaryCellToExcel(SfDataGrid dataGrid, IRange summaryRange, ExportCellType exportCellType, string summaryDisplayText, string columnName, DataGridExcelExportingOption exportOption)
        {
            this.ExportSummaryCellToExcel(dataGrid, summaryRange, exportCellType, summaryDisplayText, columnName, exportOption);
        }

        protected void ExportGroupSummaryCellToExcel(SfDataGrid dataGrid, IRange summaryRange, ExportCellType exportCellType, string summaryDisplayText, string columnName, DataGridExcelExportingOption exportOption)
        {
            this.ExportSummaryCellToExcel(dataGrid, summaryRange, exportCellType, summaryDisplayText, columnName, exportOption);
        }

        /// <summary>
        /// Writes summary text to the cell, or to its whole merged area when the cell is part of a
        /// merge, so handlers see the full merged range. A handler that sets Handled stops the text
        /// from being written. CellValue is not read back here, so a handler cannot change the text
        /// through it.
        /// </summary>
        internal void ExportSummaryCellToExcel(SfDataGrid dataGrid, IRange summaryRange, ExportCellType exportCellType, string summaryDisplayText, string columnName, DataGridExcelExportingOption exportOption)
        {
            summaryRange = summaryRange.IsMerged ? summaryRange.MergeArea : summaryRange;

            if (this.CellExporting != null)
            {
                DataGridCellExcelExportingEventArgs excelEventArgs = new DataGridCellExcelExportingEventArgs(summaryRange,
                    exportCellType, summaryDisplayText, columnName);
                this.CellExporting(dataGrid, excelEventArgs);
                if (excelEventArgs.Handled)
                {
                    return;
                }
            }
            summaryRange.Text = summaryDisplayText != null ? summaryDisplayText : null;
        }

        /// <summary>
        /// Walks the top-level groups and writes each non-empty one through ExportGroupToExcel.
        /// When outlining is on, the rows after each group's caption form one Excel row outline.
        /// That outline starts collapsed only when the grid does not auto-expand groups and the
        /// group is collapsed in the grid.
        /// </summary>
        internal void ExportGroupsToExcel(SfDataGrid dataGrid,ICollectionViewAdv collectionView, DataGridExcelExportingOption exportOption)
        {
            //Its no needed to have verify the group of children count ,because there is no case of group having empty children
            if (collectionView.TopLevelGroup!.Groups == null || collectionView.TopLevelGroup.Groups.Count == 0) return;

            // create group
            foreach (Group group in collectionView.TopLevelGroup.Groups)
            {
                if (group.ItemsCount > 0)
                {
                    // The caption row lands at this saved index, so the outline starts one row
                    // later and ends just above the new cursor. A caption at row 5 with records in
                    // rows 6 to 9 leaves the cursor at 10 and outlines rows 6 to 9.
                    int beforeExportGroupIndex = exportOption.ExcelRowIndex;
                    this.ExportGroupToExcel(dataGrid, group, exportOption);
                    if (exportOption.CanAllowOutlining)
                    {
                        // create a grouping option
                        exportOption.Sheet.MigrantRange[beforeExportGroupIndex + 1, 1, exportOption.ExcelRowIndex - 1, 1].Group(ExcelGroupBy.ByRows, !dataGrid.AutoExpandGroups && !group.IsExpanded);
                    }
                }
            }
        }

        #endregion
        #region private methods

        /// <summary>
        /// Maps an unbound row position to a cell type. Bottom, and any value not listed, gives
        /// BottomUnboundCell.
        /// </summary>
        private ExportCellType GetUnboundCellType(DataGridUnboundRowPosition position)
        {
            if (position == DataGridUnboundRowPosition.FixedTop)
            {
                return ExportCellType.FixedTopUnboundCell;
            }
            else if (position == DataGridUnboundRowPosition.Top)
            {
                return ExportCellType.TopUnboundCell;
            }
            else if (position == DataGridUnboundRowPosition.FixedBottom)
            {
                return ExportCellType.FixedBottomUnboundCell;
            }

            return ExportCellType.BottomUnboundCell;
        }

        /// <summary>
        /// Sizes the row at the cursor for group caption and group summary rows. With
        /// CanExportRowHeight it uses the grid's header row height rather than the data row height.
        /// </summary>
        private void SetRowHeight(SfDataGrid dataGrid, DataGridExcelExportingOption exportOption)
        {
            if (exportOption.CanExportRowHeight)
            {
                exportOption.Sheet.SetRowHeight(exportOption.ExcelRowIndex, dataGrid.HeaderRowHeight);
            }
            else
            {
                exportOption.Sheet.SetRowHeight(exportOption.ExcelRowIndex, exportOption.DefaultRowHeight);
            }
        }

        /// <summary>
        /// Recursively writes one group: its caption row, then either its child groups or, at the
        /// bottom level, its records followed by one row per grid group summary row. A group whose
        /// IsGroups is false writes nothing and leaves the cursor unchanged.
        /// </summary>
        private void ExportGroupToExcel(SfDataGrid dataGrid, Group group, DataGridExcelExportingOption exportOption)
        {
            if (group.IsGroups)
            {
                this.SetRowHeight(dataGrid, exportOption);
                this.ExportGroupCaptionToExcel(dataGrid, group, exportOption);
                // The cursor is advanced here past the caption, so every branch below starts one
                // row under it.
                exportOption.ExcelRowIndex++;

                //This condition is for group is bottom level or not.If it is not calling the export to excel as group level
                if (!group.IsBottomLevel)
                {
                    //Recursively calling the export to excel function to check the group levels and export.
                    foreach (Group childGroup in group.Groups)
                    {
                        if (childGroup.ItemsCount > 0)
                        {
                            int beforeExportGroupIndex = exportOption.ExcelRowIndex;
                            this.ExportGroupToExcel(dataGrid, childGroup, exportOption);
                            // Nested outlines use the same row arithmetic as ExportGroupsToExcel,
                            // so each level adds an outline inside its parent's rows. The
                            // collapsed flag here is read from the parent group's IsExpanded.
                            if (exportOption.CanAllowOutlining)
                            {
                                // create a grouping option
                                exportOption.Sheet.MigrantRange[beforeExportGroupIndex + 1, 1, exportOption.ExcelRowIndex - 1, 1].Group(ExcelGroupBy.ByRows, !dataGrid.AutoExpandGroups && !group.IsExpanded);
                            }
                        }
                    }
                }
                else
                {
                    //Running the bottom level grouping and calling export to excel function to export all the records.
                    this.ExportRecordsToExcel(dataGrid, group.Records!, exportOption, null);
                    // One row is written per grid group summary row. The loop index selects the
                    // matching computed summary in the group's entry, so the order of
                    // GroupSummaryRows decides the row order.
                    if (exportOption.CanExportGroupSummary && dataGrid.GroupSummaryRows.Count > 0)
                    {
                        for (int groupsSummaryRowsCount = 0; groupsSummaryRowsCount < dataGrid.GroupSummaryRows.Count; groupsSummaryRowsCount++)
                        {
                            this.ExportGroupsSummaryToExcel(dataGrid, group, exportOption, groupsSummaryRowsCount);
                            exportOption.ExcelRowIndex++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a group's caption row at the cursor without moving it; the caller advances the
        /// row. With summary details it writes either one merged row of text or one cell per
        /// summary column. Without them it writes one merged caption built from the group.
        /// </summary>
        private void ExportGroupCaptionToExcel(SfDataGrid dataGrid, Group group, DataGridExcelExportingOption exportOption)
        {
            IRange? range = null;
            string summaryDisplayText = string.Empty;

            if (group.SummaryDetails != null)
            {
                if (dataGrid.CaptionSummaryRow!.ShowSummaryInRow)
                {
                    range = exportOption.Sheet.Range[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex,
                            exportOption.ExcelRowIndex, exportOption.Columns.Count()];

                    range.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    range.HorizontalAlignment = ExcelHAlign.HAlignLeft;

                    range.Merge(true);
                    if (dataGrid.CaptionSummaryRow == null)
                    {
                        summaryDisplayText = ExportingHelper.GetCaptionSummaryRowDetails(dataGrid, group);
                    }
                    else
                    {
                        summaryDisplayText = SummaryCreator.GetSummaryDisplayTextForRow(group.SummaryDetails, dataGrid.View, null);
                    }

                    this.ExportCaptionSummaryCellToExcel(dataGrid, range, ExportCellType.GroupCaptionCell, summaryDisplayText, string.Empty, exportOption);
                }
                else
                {
                    ObservableCollection<ISummaryColumn> summaryColumns = group.SummaryDetails.SummaryRow.SummaryColumns;
                    foreach (ISummaryColumn summaryColumn in summaryColumns)
                    {
                        DataGridColumn? column = dataGrid.Columns.FirstOrDefault(c => c.MappingName == summaryColumn.MappingName);

                        //Get the index of the column.
                        int columnIndex = ExportingHelper.ResolveSummaryColumnIndex(dataGrid, summaryColumn.MappingName, new List<string>());
                        if (columnIndex < 0)
                        {
                            continue;
                        }

                        range = exportOption.Sheet.Range[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + columnIndex];
                        IRange summaryBorderRange = exportOption.Sheet.Range[exportOption.ExcelRowIndex, 1,
                            exportOption.ExcelRowIndex,dataGrid.Columns.Count];
                        summaryBorderRange.BorderInside(ExcelLineStyle.Thin, Color.Transparent);//To add default border to all caption summary
                        range.VerticalAlignment = ExcelVAlign.VAlignCenter;
                        range.HorizontalAlignment = ExcelHAlign.HAlignLeft;

                        if (dataGrid.CaptionSummaryRow == null)
                        {
                            summaryDisplayText = ExportingHelper.GetCaptionSummaryRowDetails(dataGrid, group);
                        }
                        else
                        {
                            summaryDisplayText = SummaryCreator.GetSummaryDisplayText(group.SummaryDetails, summaryColumn.MappingName, dataGrid.View);
                        }

                        this.ExportCaptionSummaryCellToExcel(dataGrid, range, ExportCellType.GroupCaptionCell, summaryDisplayText, column!.MappingName, exportOption);
                    }
                }
            }
            else
            {
                range = exportOption.Sheet.Range[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex,
                          exportOption.ExcelRowIndex, exportOption.Columns.Count()];

                // If the row is already merged, the existing merged area is reused so the caption
                // covers it in full.
                range = range.IsMerged ? range.MergeArea : range;

                range.VerticalAlignment = ExcelVAlign.VAlignCenter;
                range.HorizontalAlignment = ExcelHAlign.HAlignLeft;

                range.Merge(true);
                if (dataGrid.CaptionSummaryRow == null)
                {
                    summaryDisplayText = ExportingHelper.GetCaptionSummaryRowDetails(dataGrid, group);
                }
                else
                {
                    summaryDisplayText = SummaryCreator.GetSummaryDisplayTextForRow(group.SummaryDetails!, dataGrid.View, null);
                }

                this.ExportCaptionSummaryCellToExcel(dataGrid, range, ExportCellType.GroupCaptionCell, summaryDisplayText, string.Empty, exportOption);
            }

            // The style goes to range as last assigned: the merged caption, or in the per-column
            // case the last summary cell written.
            if (exportOption.GroupCaptionStyle != null)
            {
                this.ApplyCellStyle(range!, exportOption.GroupCaptionStyle);
            }
            else if (exportOption.CanApplyGridStyle)
            {
                this.ApplyCellStyle(range!, new DataGridExportCellStyle()
                {
                    BackgroundColor = (dataGrid.DefaultStyle.CaptionSummaryRowBackground as SolidColorBrush)!.Color,
                    TextColor = dataGrid.DefaultStyle.CaptionSummaryRowTextColor,
                    BorderColor = dataGrid.DefaultStyle.GridLineColor,
                });
            }

            //Invoke the event here after all the properties set.
            if (this.RowExporting != null)
            {
                // RowExporting fires last here, after text and style, so a handler sees the
                // finished caption row and can override it; for data rows it fires before the
                // cells.
                DataGridRowExcelExportingEventArgs excelRowEventArgs = new DataGridRowExcelExportingEventArgs(range!,
                    exportOption.Sheet, ExportRowType.CaptionSummaryRow);
                this.RowExporting(dataGrid, excelRowEventArgs);
            }
        }

        /// <summary>
        /// Writes one group summary row at the cursor, using the grid summary row at index
        /// groupsSummaryRowsCount, and leaves the cursor for the caller to advance. The computed
        /// values come from the group's GroupRecordEntry Summaries at that same index.
        /// </summary>
        internal void ExportGroupsSummaryToExcel(SfDataGrid dataGrid, Group group, DataGridExcelExportingOption exportOption, int groupsSummaryRowsCount)
        {
            IRange? range = null;
            string summaryDisplayText = string.Empty;

            if (group.IsGroups)
            {
                // Height is set only for a group that has groups, and the only caller passes such
                // groups.
                this.SetRowHeight(dataGrid, exportOption);
            }

            SummaryRecordEntry summaryDetails =
                       (group.Details as GroupRecordEntry)!.Summaries[groupsSummaryRowsCount];
            // With ShowSummaryInRow, the exported width is merged into one cell holding the row's
            // summary text; otherwise each summary column goes to its own cell at its resolved
            // index.
            if (summaryDetails.SummaryRow.ShowSummaryInRow)
            {
                range = exportOption.Sheet.Range[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex,
                           exportOption.ExcelRowIndex, exportOption.Columns.Count()];

                range.VerticalAlignment = ExcelVAlign.VAlignCenter;
                range.HorizontalAlignment = ExcelHAlign.HAlignLeft;

                range.Merge(true);

                summaryDisplayText = SummaryCreator.GetSummaryDisplayTextForRow(summaryDetails, dataGrid.View, null);
                this.ExportGroupSummaryCellToExcel(dataGrid, range, ExportCellType.GroupSummaryCell, summaryDisplayText, string.Empty, exportOption);
            }
            else
            {
                ObservableCollection<ISummaryColumn> summaryColumns = summaryDetails.SummaryRow.SummaryColumns;
                foreach (ISummaryColumn summaryColumn in summaryColumns)
                {
                    DataGridColumn? column = dataGrid.Columns.FirstOrDefault(c => c.MappingName == summaryColumn.MappingName);

                    //Get the index of the column.
                    int columnIndex = ExportingHelper.ResolveSummaryColumnIndex(dataGrid, summaryColumn.MappingName, new List<string>());
                    if (columnIndex < 0)
                    {
                        continue;
                    }

                    range = exportOption.Sheet.Range[exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + columnIndex];
                    IRange summaryBorderRange = exportOption.Sheet.Range[exportOption.ExcelRowIndex, 1, 
                        exportOption.ExcelRowIndex, dataGrid.Columns.Count];
                    summaryBorderRange.BorderInside(ExcelLineStyle.Thin, Color.Transparent);//To add default border to all group summary

                    range.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    range.HorizontalAlignment = ExcelHAlign.HAlignLeft;

                    summaryDisplayText = SummaryCreator.GetSummaryDisplayText(summaryDetails, column!.MappingName, dataGrid.View);
                    this.ExportGroupSummaryCellToExcel(dataGrid, range, ExportCellType.GroupSummaryCell, summaryDisplayText, column.MappingName, exportOption);
                }
            }

            if (exportOption.GroupSummaryStyle != null)
            {
                this.ApplyCellStyle(range!, exportOption.GroupSummaryStyle);
            }
            else if (exportOption.CanApplyGridStyle)
            {
                this.ApplyCellStyle(range!, new DataGridExportCellStyle()
                {
                    BackgroundColor = (dataGrid.DefaultStyle.GroupSummaryRowBackground as SolidColorBrush)!.Color,
                    TextColor = dataGrid.DefaultStyle.GroupSummaryRowTextColor,
                    BorderColor = dataGrid.DefaultStyle.GridLineColor,
                });
            }

            //Invoke the event here after all things are settled
            if (this.RowExporting != null)
            {
                DataGridRowExcelExportingEventArgs? excelRowEventArgs = new DataGridRowExcelExportingEventArgs(range!,
                    exportOption.Sheet, ExportRowType.GroupSummaryRow);
                this.RowExporting(dataGrid, excelRowEventArgs);

                excelRowEventArgs = null;
            }
        }

        /// <summary>
        /// Writes the stacked header rows when present and enabled, then one column header row, and
        /// advances the cursor past the column header. The stacked rows advance the cursor
        /// themselves, so the column header lands below the last of them.
        /// </summary>
        internal void ExportHeaderToExcel(SfDataGrid dataGrid, DataGridExcelExportingOption exportOption)
        {
            int gridRowIndex = 1;
            IRange cellArea;
            if (exportOption.CanExportStackedHeaders && dataGrid.StackedHeaderRows.Count > 0)
            {
                // gridRowIndex is the last sheet row whose height is set below, counted from row
                // 1. With 2 stacked header rows it is 3, so rows ExcelRowIndex through 3 get the
                // header height.
                gridRowIndex = gridRowIndex + dataGrid.StackedHeaderRows.Count;
            }

            if (exportOption.CanExportRowHeight)
            {
                for (int row = exportOption.ExcelRowIndex; row <= gridRowIndex; row++)
                {
                    exportOption.Sheet.SetRowHeightInPixels(row, dataGrid.HeaderRowHeight);
                }
            }
            else
            {
                for (int row = exportOption.ExcelRowIndex; row <= gridRowIndex; row++)
                {
                    exportOption.Sheet.SetRowHeightInPixels(row, exportOption.DefaultRowHeight);
                }
            }

            if (exportOption.CanExportStackedHeaders && dataGrid.StackedHeaderRows.Count > 0)
            {
                this.ExportStackedHeadersToExcel(dataGrid, exportOption);
            }

            // This style covers the column header row only, placed after the stacked rows have
            // moved the cursor; stacked rows are styled in ExportStackedHeadersToExcel.
            cellArea = exportOption.Sheet.Range[
                       exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex,
                       exportOption.ExcelRowIndex, exportOption.Columns.Count()];

            if (exportOption.HeaderStyle != null)
            {
                this.ApplyCellStyle(cellArea, exportOption.HeaderStyle);
            }
            else if (exportOption.CanApplyGridStyle)
            {
                this.ApplyCellStyle(cellArea, new DataGridExportCellStyle()
                {
                    BackgroundColor = (dataGrid.DefaultStyle.HeaderRowBackground as SolidColorBrush)!.Color,
                    TextColor = dataGrid.DefaultStyle.HeaderRowTextColor,
                    BorderColor = dataGrid.DefaultStyle.GridLineColor,
                });
            }

            for (int columnIndex = 0; columnIndex < exportOption.Columns.Count(); columnIndex++)
            {
                IRange cellRange = exportOption.Sheet.Range[exportOption.ExcelRowIndex,
                    exportOption.ExcelColumnIndex + columnIndex];
                DataGridColumn column = exportOption.Columns.ElementAt(columnIndex);

                //Enabling vertical merging for headers that span multiple stacked rows
                if (exportOption.CanExportStackedHeaders && dataGrid.StackedHeaderRows.Count > 0)
                {
                    // storeColumnIndex converts the column's grid position into the index
                    // GetHeightLimit expects. When that call returns a positive count that still
                    // fits below sheet row 0, the header cell is merged upward by that many rows.
                    // Example: a header at row 3 with a limit of 2 merges rows 1 to 3.
                    int storeColumnIndex = dataGrid.Columns.IndexOf(column) + GridIndexResolver.ResolveToScrollColumnIndex(dataGrid, 0);
                    int heightLimit = SfDataGridHelpers.GetHeightLimit(dataGrid, new CoveredCellInfo(storeColumnIndex, storeColumnIndex), dataGrid.StackedHeaderRows.Count - 1);

                    if (heightLimit > 0 && exportOption.ExcelRowIndex - heightLimit > 0)
                    {
                        exportOption.Sheet.MigrantRange[exportOption.ExcelRowIndex - heightLimit,
                            exportOption.ExcelColumnIndex + columnIndex, exportOption.ExcelRowIndex, exportOption.ExcelColumnIndex + columnIndex].Merge();
                    }
                }
                // After a vertical merge, the header text, alignment and event range refer to the
                // whole merged area instead of the single bottom cell.
                cellRange = cellRange.IsMerged ? cellRange.MergeArea : cellRange;

                this.SetColumnAlignment(column, ExportCellType.HeaderCell, cellRange);
                // HeaderText falls back to MappingName only when it is null; an empty HeaderText
                // is written as empty.
                string? headerText = (column.HeaderText != null ? column.HeaderText : column.MappingName);

                if (this.CellExporting != null)
                {
                    DataGridCellExcelExportingEventArgs excelEventArgs = new DataGridCellExcelExportingEventArgs(cellRange, ExportCellType.HeaderCell, headerText, column.MappingName);
                    this.CellExporting(dataGrid, excelEventArgs);

                    // A header handler can replace the text through CellValue. Handled or a null
                    // CellValue leaves the header cell empty.
                    if (!excelEventArgs.Handled && excelEventArgs.CellValue != null)
                    {
                        cellRange.Text = excelEventArgs.CellValue.ToString();
                    }
                }
                else
                {
                    cellRange.Text = headerText.ToString();
                }
            }
            exportOption.ExcelRowIndex++;
        }

        /// <summary>
        /// Writes each stacked header row on its own sheet row, merging each stacked column over
        /// the sheet columns its child columns map to. The cursor advances by one per stacked row.
        /// </summary>
        internal void ExportStackedHeadersToExcel(SfDataGrid dataGrid, DataGridExcelExportingOption exportOption)
        {
            foreach (DataGridStackedHeaderRow stackedHeaderRow in dataGrid.StackedHeaderRows)
            {
                int storeColumnIndex = exportOption.ExcelColumnIndex;
                foreach (DataGridStackedColumn stackedColumn in stackedHeaderRow.Columns)
                {
                    int stackedColumnIndex = stackedHeaderRow.Columns.IndexOf(stackedColumn);
                    // The child indices are sorted and stripped of columns that intersect another
                    // stacked column in the row. Below the first stacked row they are also
                    // intersected with what CheckChildSequence returns for the row above. What
                    // remains are the grid column indices this stacked column spans.
                    List<int> childSequence = dataGrid.GetChildSequence(stackedColumn, exportOption.ExcelRowIndex);
                    childSequence.Sort();
                    childSequence = childSequence.Except(dataGrid.GetIntersectedChildColumn(childSequence, stackedHeaderRow, stackedColumn)).ToList();

                    // The position of this stacked row minus one is used as a position in the stacked
                    // header collection. This guard keeps that position from going below zero.
                    if (dataGrid.StackedHeaderRows.IndexOf(stackedHeaderRow) - 1 >= 0)
                    {
                        List<int> parentSequence = dataGrid.CheckChildSequence(childSequence, dataGrid.StackedHeaderRows[dataGrid.StackedHeaderRows.IndexOf(stackedHeaderRow) - 1], stackedColumn);
                        childSequence = parentSequence.Intersect(childSequence).ToList();
                    }

                    // Check whether there is any holes in Stackedheader because of the unavailability of the StackedColumns object for scrolling column when it is in non-scrolling area and vice versa.
                    // In this case, the child sequence would not be continuous ex:[0],[1,2,3,4],[6,7] ->[5] does not exist
                    // However, we need a merged range to export given StackedHeader properly. if you see the example, [5] does not exist.
                    // so while exporting [6,7], it will be merged with [1,2,3,4] and exported just one merged range.
                    // but, when we see the visual, [1,2,3,4] and [6,7] are separate merged ranges.
                    // To export like visual, we need to group _childsequences by cosecutivness and start from end and each collection with maximum consecutive length will be UI MergedRange.
                    // Example : To overcome the above issue, we are split the child sequence based on continuous and group it as array of sequences.
                    IEnumerable<IOrderedEnumerable<int>> groupedChildSequence = childSequence
                        .GroupBy((int num) => childSequence.Where(candidate => candidate >= num)
                                .OrderBy((int candidate) => candidate)
                                    .TakeWhile((int candidate, int index) => (candidate == (num + index)))
                                        .Last()).Select((IGrouping<int, int> seq) => seq.OrderBy<int, int>((Func<int, int>)(num => num)));

                    // Each group key is the last number of the consecutive run starting at a
                    // value, so values in one run share a key. Example: [2,3,5] gives key 3 for 2
                    // and 3 and key 5 for 5, so two ranges are merged, columns 2–3 and column 5.
                    foreach (IOrderedEnumerable<int> sequence in groupedChildSequence)
                    {
                        List<int> items = sequence.ToList();

                        int maxColumn = items.Max() + GridIndexResolver.ResolveToScrollColumnIndex(dataGrid, 0);
                        int minColumn = items.Min() + GridIndexResolver.ResolveToScrollColumnIndex(dataGrid, 0);

                        // Sheet columns come from grid indices plus the scroll offset. With
                        // ExcelColumnIndex 0, the start is at least storeColumnIndex and one past
                        // minColumn; otherwise both ends are shifted by storeColumnIndex. Example
                        // with offset 0 and ExcelColumnIndex 1: items [2,3] map to sheet columns 3
                        // and 4.
                        int mergedStartColumn = exportOption.ExcelColumnIndex == 0 ? Math.Max(minColumn + 1, storeColumnIndex) : minColumn + storeColumnIndex;
                        int mergedEndColumn = exportOption.ExcelColumnIndex == 0 ? maxColumn + 1 : maxColumn + storeColumnIndex;

                        // when we group columns, we insert a column in beginning of the column collection.
                        // so while exporting the headers we need to handle it
                        if (dataGrid.View.GroupDescriptions.Count > 0)
                        {
                            // Example: with one group description, a range at columns 4–5 moves to
                            // 3–4.
                            mergedStartColumn -= dataGrid.View.GroupDescriptions.Count;
                            mergedEndColumn -= dataGrid.View.GroupDescriptions.Count;
                        }
                        // Process the Excluded columns also 
                        // The Columnindex which are in range of merged StartIndex and between Left and right columns needs to ignored 

                        if (exportOption.ExcludedColumns.Count > 0)
                        {
                            // Excluded columns left of the range shift both ends left, never below
                            // storeColumnIndex, and excluded columns inside it shorten the end.
                            // Example: one excluded column left of a range 4–6 makes it 3–5, and
                            // one more inside it makes it 3–4.
                            int noOfExludedColumns = 0;
                            IEnumerable<int> columnIndexes = exportOption.ExcludedColumns.Select((string col)
                                                                                   => dataGrid.Columns.IndexOf(dataGrid.Columns[col])
                                                                            + GridIndexResolver.ResolveToScrollColumnIndex(dataGrid, 0));

                            if (mergedStartColumn > storeColumnIndex)
                            {
                                noOfExludedColumns = columnIndexes.Count((int index) =>
                                    Enumerable.Range(0, minColumn).Contains(index));

                                mergedStartColumn = (mergedStartColumn - noOfExludedColumns) < storeColumnIndex ? storeColumnIndex :
                                    (mergedStartColumn - noOfExludedColumns);
                                mergedEndColumn = (mergedEndColumn - noOfExludedColumns) < storeColumnIndex ? storeColumnIndex :
                                    (mergedEndColumn - noOfExludedColumns);
                            }
                            noOfExludedColumns = columnIndexes.Count((int index) =>
                                    Enumerable.Range(minColumn, maxColumn - minColumn + 1).Contains(index));

                            mergedEndColumn -= noOfExludedColumns;
                        }

                        int stackedHeaderRowIndex = dataGrid.StackedHeaderRows.IndexOf(stackedHeaderRow);
                        // A range whose end falls before its start, for example when every child
                        // column is excluded, is not written at all.
                        if (mergedStartColumn <= mergedEndColumn)
                        {
                            // The first stacked row merges only its own row. Lower rows extend
                            // upward by GetHeightLimit rows of the row above, so the merged range
                            // runs from ExcelRowIndex minus that count to ExcelRowIndex.
                            int rowIndex = stackedHeaderRowIndex == 0 ? 0 : SfDataGridHelpers.GetHeightLimit(dataGrid, new CoveredCellInfo(minColumn, maxColumn), stackedHeaderRowIndex - 1);

                            IRange range = exportOption.Sheet[exportOption.ExcelRowIndex, mergedStartColumn];
                            // If the start cell is already part of a merge, the new range begins
                            // at that merge's first column.
                            range = range.IsMerged ? range.MergeArea : range;
                            IRange mergedrange = exportOption.Sheet[exportOption.ExcelRowIndex - rowIndex, range.Column, exportOption.ExcelRowIndex, mergedEndColumn];

                            mergedrange.Merge();
                            mergedrange.VerticalAlignment = ExcelVAlign.VAlignCenter;
                            mergedrange.HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            if (exportOption.StackedHeaderStyle != null)
                            {
                                this.ApplyCellStyle(mergedrange, exportOption.StackedHeaderStyle);
                            }
                            else if (exportOption.CanApplyGridStyle)
                            {
                                this.ApplyCellStyle(mergedrange, new DataGridExportCellStyle()
                                {
                                    BackgroundColor = (dataGrid.DefaultStyle.StackedHeaderRowBackground as SolidColorBrush)!.Color,
                                    TextColor = dataGrid.DefaultStyle.StackedHeaderRowTextColor,
                                    BorderColor = dataGrid.DefaultStyle.GridLineColor,
                                });
                            }

                            if (this.CellExporting != null)
                            {
                                DataGridCellExcelExportingEventArgs excelEventArgs = new DataGridCellExcelExportingEventArgs(mergedrange,
                                    ExportCellType.StackedHeaderCell, stackedColumn.Text, stackedColumn.MappingName);
                                this.CellExporting(dataGrid, excelEventArgs);

                                if (!excelEventArgs.Handled && excelEventArgs.CellValue != null)
                                {
                                    mergedrange.Text = excelEventArgs.CellValue.ToString();
                                }
                            }
                            else
                            {
                                mergedrange.Text = stackedColumn.Text;
                            }
                        }
                    }
                    childSequence.Clear();
                }
                // One sheet row per stacked header row; ExportHeaderToExcel relies on this to
                // place the column headers directly below.
                exportOption.ExcelRowIndex++;
            }
        }

        /// <summary>
        /// Copies each exported column's ActualWidth, truncated to whole pixels, into consecutive
        /// sheet columns from columnIndex; a width of 120.7 becomes 120. A column whose width is
        /// NaN keeps the sheet's width but still takes its slot, so later columns stay aligned.
        /// </summary>
        internal void SetColumnWidth(SfDataGrid dataGrid, IEnumerable<DataGridColumn> columns, IWorksheet worksheet,
           int columnIndex, List<string> excludeColumns)
        {
            foreach (DataGridColumn column in columns)
            {
                if (!double.IsNaN(column.ActualWidth))
                {
                    int columnWidth = (int)column.ActualWidth;
                    worksheet.SetColumnWidthInPixels(columnIndex, columnWidth);
                }
                columnIndex++;
            }
        }

        internal void ApplyCellStyle(IRange excelRange, DataGridExportCellStyle exportCellStyle)
        {
            if (exportCellStyle == null)
            {
                return;
            }
            else
            {
                // The CellStyle changes are grouped between BeginUpdate and EndUpdate. Only the
                // parts that are set are applied: a null colour or FontInfo leaves that aspect of
                // the range as it was.
                excelRange.CellStyle.BeginUpdate();
                if (exportCellStyle.BackgroundColor != null)
                {
                    excelRange.CellStyle.Color = ExportingHelper.ConvertToExcelColor(exportCellStyle.BackgroundColor);
                }

                if (exportCellStyle.TextColor != null)
                {
                    excelRange.CellStyle.Font.RGBColor = ExportingHelper.ConvertToExcelColor(exportCellStyle.TextColor);
                }

                if (exportCellStyle.BorderColor != null)
                {
                    // A border colour turns on thin lines for the range's borders, and both
                    // diagonal borders are then set back to none so that only edge lines remain.
                    excelRange.Borders.LineStyle = ExcelLineStyle.Thin;
                    excelRange.Borders[ExcelBordersIndex.DiagonalDown].LineStyle = ExcelLineStyle.None;
                    excelRange.Borders[ExcelBordersIndex.DiagonalUp].LineStyle = ExcelLineStyle.None;
                    excelRange.Borders!.ColorRGB = ExportingHelper.ConvertToExcelColor(exportCellStyle.BorderColor);
                }

                if (exportCellStyle.FontInfo != null)
                {
                    excelRange.CellStyle.Font.Bold = exportCellStyle.FontInfo.Bold;
                    excelRange.CellStyle.Font.Italic = exportCellStyle.FontInfo.Italic;
                    excelRange.CellStyle.Font.Underline = exportCellStyle.FontInfo.Underline;
                    excelRange.CellStyle.Font.Size = exportCellStyle.FontInfo.Size;
                    excelRange.CellStyle.Font.FontName = exportCellStyle.FontInfo.FontName;
                }

                excelRange.CellStyle.EndUpdate();
            }
        }

        /// <summary>
        /// Centres every cell vertically. Horizontal alignment follows HeaderTextAlignment for
        /// headers and CellTextAlignment for record and unbound cells, and is always left for table
        /// summaries. Other cell types, such as group captions, get only the vertical setting, and
        /// an alignment value not listed leaves the horizontal setting unchanged.
        /// </summary>
        internal void SetColumnAlignment(DataGridColumn column, ExportCellType celltype, IRange cellarea)
        {
            cellarea.VerticalAlignment = ExcelVAlign.VAlignCenter;
            if (celltype == ExportCellType.HeaderCell)
            {
                if (column.HeaderTextAlignment == TextAlignment.Center)
                {
                    cellarea.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                }
                else if (column.HeaderTextAlignment == TextAlignment.End)
                {
                    cellarea.HorizontalAlignment = ExcelHAlign.HAlignRight;
                }
                else if (column.HeaderTextAlignment == TextAlignment.Start)
                {
                    cellarea.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                }
            }
            else if (celltype == ExportCellType.RecordCell || celltype == ExportCellType.TopUnboundCell ||
                celltype == ExportCellType.FixedTopUnboundCell || celltype == ExportCellType.BottomUnboundCell || celltype == ExportCellType.FixedBottomUnboundCell)
            {
                if (column.CellTextAlignment == TextAlignment.Center)
                {
                    cellarea.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                }
                else if (column.CellTextAlignment == TextAlignment.End)
                {
                    cellarea.HorizontalAlignment = ExcelHAlign.HAlignRight;
                }
                else if (column.CellTextAlignment == TextAlignment.Start)
                {
                    cellarea.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                }
            }
            else if (celltype == ExportCellType.TopTableSummaryCell || celltype == ExportCellType.BottomTableSummaryCell)
            {
                cellarea.HorizontalAlignment = ExcelHAlign.HAlignLeft;
            }
        }

        /// <summary>
        /// Computes one cell's value and writes it as text or as a typed value. In Text mode both
        /// bound and unbound values are formatted by the column. Otherwise bound values stay raw
        /// for ExportCellFormat, while unbound values still pass through GetFormattedValue.
        /// </summary>
        private void CalculateExcelCellValue(SfDataGrid dataGrid, RecordEntry? record, DataGridColumn column, IRange cellarea,
           DataGridExcelExportingOption exportOption, bool isUnbound = false, object? pagedRecord = null)
        {
            object? cellValue = null;

            // For a merged cell, the whole merged area becomes the target and the range handed to
            // handlers.
            cellarea = cellarea.IsMerged ? cellarea.MergeArea : cellarea;

            object? recorddata = record != null ? record.Data : pagedRecord;
            if (recorddata == null)
            {
                return;
            }

            if (exportOption.ExportMode == ExportMode.Text)
            {
                cellValue = (!isUnbound ? column.GetFormattedValue(SfDataGridHelpers.GetCellValue(dataGrid, recorddata, column.MappingName)) :
                    column.GetFormattedValue(SfDataGridHelpers.GetUnboundCellValue(dataGrid, column, recorddata)));
            }
            else
            {
                cellValue = (!isUnbound ? SfDataGridHelpers.GetCellValue(dataGrid, recorddata, column.MappingName) :
                    column.GetFormattedValue(SfDataGridHelpers.GetUnboundCellValue(dataGrid, column, recorddata)));
            }

            if (this.CellExporting != null)
            {
                DataGridCellExcelExportingEventArgs excelEventArgs = new DataGridCellExcelExportingEventArgs(record!, cellarea,
                      ExportCellType.RecordCell, cellValue!, column.MappingName, pagedRecord);
                this.CellExporting(dataGrid, excelEventArgs);
                // With no handler, a null value leaves the cell empty. With a handler, the null
                // value is passed along and the handler may supply a value through CellValue.
                if (!excelEventArgs.Handled && excelEventArgs.CellValue != null)
                {
                    if (exportOption.ExportMode == ExportMode.Text)
                    {
                        cellarea.Text = excelEventArgs.CellValue.ToString();
                    }
                    else
                    {
                        this.ExportCellFormat(cellarea, excelEventArgs.CellValue, column);
                    }
                }
            }
            else
            {
                if (cellValue != null)
                {
                    if (exportOption.ExportMode == ExportMode.Text)
                    {
                        cellarea.Text = cellValue.ToString();
                    }
                    else
                    {
                        this.ExportCellFormat(cellarea, cellValue, column);
                    }
                }
                else
                {
                    cellValue = null;
                }
            }
        }

        /// <summary>
        /// Groups are exported only when enabled, when the view reports groups, and when the view
        /// is not a paged view being exported across all pages.
        /// </summary>
        private bool CanExportGroup(ICollectionViewAdv collectionView, DataGridExcelExportingOption exportOption)
        {
            return exportOption.CanExportGroups && collectionView.Groups != null && (!(collectionView is PagedCollectionView) || !exportOption.CanExportAllPages);
        }

        #endregion
    }

}
