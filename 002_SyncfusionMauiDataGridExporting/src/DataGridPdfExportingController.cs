/*
 * Turns a data grid into a PDF document by filling a PdfGrid row by row and drawing it onto a
 * page. The ExportToPdf overloads pick or create the document and a start page, raise
 * HeaderAndFooterExporting, then build the grid: columns and header rows first, then unbound rows,
 * table summaries, and either flat records or nested groups with caption and summary rows.
 * CreatePdfGrid must run first, because it sets the PdfGrid property and the filtered column list
 * that later helpers read. The export option object is also shared state, holding lazily built
 * styles, a header row cursor and flags the export changes.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Syncfusion.Maui.Data;
using Syncfusion.Maui.DataGrid.Helper;
using Syncfusion.Maui.GridCommon.ScrollAxis;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;

namespace Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    /// The class which helps for exporting the data grid to the PDF appication.
    /// </summary>
    public class DataGridPdfExportingController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridPdfExportingController"/> class.
        /// </summary>
        public DataGridPdfExportingController()
        {
        }

        /// <summary>
        /// Occurs when rendering a cell in an export.
        /// </summary>
        public event EventHandler<DataGridCellPdfExportingEventArgs>? CellExporting;

        /// <summary>
        /// Occurs when exporting a row.
        /// </summary>
        public event EventHandler<DataGridRowPdfExportingEventArgs>? RowExporting;

        /// <summary>
        /// Occurs when exporting the header and footer to the PDF document.
        /// </summary>
        public event EventHandler<DataGridPdfHeaderFooterEventArgs>? HeaderAndFooterExporting;

        /// <summary>
        /// Gets the pdf grid.
        /// </summary>
        protected PdfGrid? PdfGrid { get; private set; }

        /// <summary>
        /// Exports the DataGrid to PDF.
        /// </summary>
        /// <param name="dataGrid">The SfDataGrid</param>
        /// <returns>The resultant pdf document.</returns>
        public PdfDocument ExportToPdf(SfDataGrid dataGrid)
        {
            // Uses the grid's current View as the data source and a fresh option object, so
            // nothing from an earlier export's options carries over.
            return this.ExportToPdf(dataGrid, dataGrid.View, new DataGridPdfExportingOption());
        }

        /// <summary>
        /// Exports the dataGrid to PDF.
        /// </summary>
        /// <param name="dataGrid">The SfDataGrid</param>
        /// <param name="exportOption">The PDF exporting options for exporting Grid.</param>
        /// <returns>The resultant pdf document.</returns>
        public PdfDocument ExportToPdf(SfDataGrid dataGrid, DataGridPdfExportingOption exportOption)
        {
            // The caller's option object is changed during export (styles, Columns, PdfDocument,
            // RowIndex, flags), so passing the same object to a second export starts from those
            // changed values.
            return this.ExportToPdf(dataGrid, dataGrid.View, exportOption);
        }

        /// <summary>
        /// Exports the DataGrid to PDF.
        /// </summary>
        /// <param name="dataGrid">The <see cref="SfDataGrid">SfDataGrid</see></param>
        /// <param name="selectedItems">selectedItems</param>
        /// <param name="pdfExportOption">pdfExportOption</param>
        /// <returns>The resultant pdf document.</returns>
        public PdfDocument ExportToPdf(
           SfDataGrid dataGrid,
           ObservableCollection<object> selectedItems,
           DataGridPdfExportingOption? pdfExportOption = null)
        {
            // A null option is replaced with a default one, so the selected-rows path can read and
            // write option properties without null checks.
            pdfExportOption ??= new DataGridPdfExportingOption();

            // Only rows whose data is found in selectedItems by Contains are exported, so matching
            // follows the items' equality rules rather than their position.
            return this.ExportSelectedRowsToPdf(dataGrid, selectedItems, pdfExportOption);
        }

        /// <summary>
        /// Reuses exportOption.PdfDocument when set, so an export can append to a document the
        /// caller already holds; otherwise a new document is made. Either way the result is written
        /// back into the option, because GetNumberOfColumnsInEachPage later reads the pages from
        /// exportOption.PdfDocument rather than from a parameter.
        /// </summary>
        internal PdfDocument CreatePdfDocument(SfDataGrid dataGrid, Syncfusion.Maui.Data.ICollectionViewAdv collectionView, DataGridPdfExportingOption exportOption)
        {
            PdfDocument pdfDocument;
            if (exportOption.PdfDocument != null)
            {
                pdfDocument = exportOption.PdfDocument;
            }
            else
            {
                pdfDocument = new PdfDocument();
            }

            // The RGB colour space is set on a reused document too, replacing whatever colour
            // space the caller's document had.
            pdfDocument.ColorSpace = PdfColorSpace.RGB;
            exportOption.PdfDocument = pdfDocument;

            return pdfDocument;
        }

        /// <summary>
        /// Create the resultant pdf document
        /// </summary>
        /// <param name="dataGrid">The data grid</param>
        /// <param name="collectionView">The Collection view</param>
        /// <param name="exportOption">The exporting option</param>
        /// <returns>The resultant pdf document</returns>
        public PdfDocument ExportToPdf(
            SfDataGrid dataGrid,
            ICollectionViewAdv collectionView,
            DataGridPdfExportingOption exportOption)
        {
            PdfDocument pdfDocument = CreatePdfDocument(dataGrid, collectionView, exportOption);

            // An existing page is reused only when StartPageIndex falls inside the document's
            // pages; otherwise a page is appended. For example, with a two-page document
            // StartPageIndex 1 draws on the second page, while -1 or 5 adds a third page. The page
            // is taken before the null check below, so a null view still leaves the document with
            // that page.
            PdfPage page = exportOption.StartPageIndex >= 0
                            && exportOption.StartPageIndex < pdfDocument.PageCount
                            ? pdfDocument.Pages[exportOption.StartPageIndex]
                            : pdfDocument.Pages.Add();

            if (collectionView != null)
            {
                // Paginate with FitPage lets the grid continue on following pages instead of
                // stopping at the bottom of the first page.
                PdfGridLayoutFormat layoutFormat = new PdfGridLayoutFormat()
                {
                    Layout = PdfLayoutType.Paginate,
                    Break = PdfLayoutBreakType.FitPage,
                };

                // Triggers the header and footer exporting event to draw header template and footer template.
                if (this.HeaderAndFooterExporting != null)
                {
                    // Handlers receive the start page and the document's Template and run before
                    // the grid is built or drawn, so they can set up header and footer content
                    // first. The document, not the data grid, is passed as the sender.
                    DataGridPdfHeaderFooterEventArgs headerFooterEventArgs = new DataGridPdfHeaderFooterEventArgs(dataGrid, page, pdfDocument.Template);
                    this.HeaderAndFooterExporting.Invoke(pdfDocument, headerFooterEventArgs);
                }

                // The whole PdfGrid is built in memory first and drawn afterwards at
                // exportOption.StartPoint, so every row, header cell and style has to be set
                // before that single draw call.
                PdfGrid pdfGrid = this.ExportToPdfGrid(dataGrid, collectionView, exportOption, pdfDocument);
                // draw the pdf grid in to the output file.
                pdfGrid.Draw(page, exportOption.StartPoint, layoutFormat);
            }

            return pdfDocument;
        }

        /// <summary>
        /// Mirrors ExportToPdf but always reads dataGrid.View, exports only rows whose data is in
        /// selectedItems, and uses FitElement rather than FitPage as the break type.
        /// </summary>
        internal PdfDocument ExportSelectedRowsToPdf(
            SfDataGrid dataGrid,
            ObservableCollection<object> selectedItems,
            DataGridPdfExportingOption exportOption)
        {
            PdfDocument pdfDocument = CreatePdfDocument(dataGrid, dataGrid.View, exportOption);
            PdfPage page = exportOption.StartPageIndex >= 0 && exportOption.StartPageIndex < pdfDocument.PageCount
                ? pdfDocument.Pages[exportOption.StartPageIndex] : pdfDocument.Pages.Add();

            if (dataGrid.View != null)
            {
                var layoutFormat = new PdfGridLayoutFormat()
                {
                    Layout = PdfLayoutType.Paginate,
                    Break = PdfLayoutBreakType.FitElement,
                };

                // Triggers the header and footer exporting event to draw header template and footer template.
                if (this.HeaderAndFooterExporting != null)
                {
                    DataGridPdfHeaderFooterEventArgs headerFooterEventArgs = new DataGridPdfHeaderFooterEventArgs(dataGrid, page, pdfDocument.Template);
                    this.HeaderAndFooterExporting.Invoke(pdfDocument, headerFooterEventArgs);
                }

                // Builds a grid holding only the selected rows, then draws it the same way as the
                // full export.
                PdfGrid pdfGrid = this.ExportSelectedRowsToPdfGrid(dataGrid, selectedItems, exportOption, pdfDocument);
                // draw the pdf grid in to the output file.
                pdfGrid.Draw(page, exportOption.StartPoint, layoutFormat);
            }

            return pdfDocument;
        }

        /// <summary>
        /// Packs the exported column widths greedily onto the document's existing pages and records
        /// how many columns fit on each, keyed "Page0", "Page1" and so on. A column fits while the
        /// page's remaining client width minus its width is not negative. For example, on a 500
        /// wide page with widths 200, 200 and 200, "Page0" gets 2 and the third column moves on. In
        /// the ExportToPdf flows a page already exists, so "Page0" is always recorded; callers read
        /// only that entry. Needs this.PdfGrid and exportOption.PdfDocument set.
        /// </summary>
        private Dictionary<string, int> GetNumberOfColumnsInEachPage(DataGridPdfExportingOption exportOption)
        {
            var width = new double[this.PdfGrid!.Columns.Count];
            var columnsInEachPage = new Dictionary<string, int>();
            for (int index = 0; index < exportOption.Columns.Count(); index++)
            {
                // Widths come from the on-screen ActualWidth when column widths are exported and
                // columns are not squeezed onto one page, matching what SetColumnWidth gave the
                // PDF columns; otherwise the PdfGrid column widths are used.
                width[index] = exportOption.CanExportColumnWidth && !exportOption.CanFitAllColumnsInOnePage ? exportOption.Columns.ElementAt(index).ActualWidth : this.PdfGrid.Columns[index].Width;
            }

            // count is not reset between pages, so each page continues with the first column that
            // did not fit on the previous one.
            int count = 0, numberofColumns = 0;
            for (int j = 0; j < exportOption.PdfDocument!.PageCount; j++)
            {
                var pageWidth = exportOption.PdfDocument.Pages[j].GetClientSize().Width;
                numberofColumns = 0;
                while (count < width.Length)
                {
                    if (pageWidth - width[count] >= 0)
                    {
                        pageWidth -= (float)width[count];
                        numberofColumns++;
                    }
                    else
                    {
                        // The first column that does not fit ends this page's tally; the loop then
                        // moves to the next existing page, which starts with that same column.
                        columnsInEachPage.Add("Page" + j, numberofColumns);
                        break;
                    }

                    count += 1;
                }

                // Once every column is placed the current page's tally is recorded and the scan
                // stops, so later pages get no entry.
                if (count == width.Length)
                {
                    {
                        columnsInEachPage.Add("Page" + j, numberofColumns);
                        break;
                    }
                }
            }

            width = null;
            return columnsInEachPage;
        }

        /// <summary>
        /// Starts a fresh PdfGrid and stores it in the PdfGrid property, replacing any grid from an
        /// earlier export; helpers such as DrawSummaryCellsBorder and ExportGroupToPdf read that
        /// property rather than a parameter. It also sets exportOption.Columns, which every later
        /// step iterates.
        /// </summary>
        internal PdfGrid CreatePdfGrid(
           SfDataGrid dataGrid,
           ICollectionViewAdv collectionView,
           DataGridPdfExportingOption exportOption,
           PdfDocument pdfDocument)
        {
            var grid = new PdfGrid();
            this.PdfGrid = grid;

            // Horizontal overflow is turned on only when columns are not fitted to one page, so
            // only in that mode does a wide grid continue on further pages to the right.
            if (!exportOption.CanFitAllColumnsInOnePage)
            {
                grid.Style.AllowHorizontalOverflow = true;
            }

            grid.Style.HorizontalOverflowType = PdfHorizontalOverflowType.NextPage;
            grid.Style.CellPadding = new PdfPaddings(3, 3, 2, 2);               
            // The filter is a deferred LINQ query, so it is evaluated again on every Count() and
            // foreach and reflects the grid's columns and ExcludedColumns at that moment.
            // Exclusion matches on MappingName.
            exportOption.Columns = dataGrid.Columns.Where(column => !exportOption.ExcludedColumns.Contains(column.MappingName));

            if (exportOption.CanRepeatHeaders)
            {
                // Repeating the header puts the header rows, stacked ones included, at the top of
                // every page the grid continues onto.
                grid.RepeatHeader = true;
            }

            return grid;
        }

        /// <summary>
        /// Export the SfDataGrid to pdf grid.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        /// <param name="collectionView">The collection view.</param>
        /// <param name="exportOption">The export option.</param>
        /// <param name="pdfDocument">PdfDocument</param>
        /// <returns>  The resultant pdf grid.</returns>
        public PdfGrid ExportToPdfGrid(
            SfDataGrid dataGrid,
            ICollectionViewAdv collectionView,
            DataGridPdfExportingOption exportOption,
            PdfDocument pdfDocument)
        {
            // The grid and the filtered column list must exist before anything else here, since
            // the column count and every row write depend on them.
            PdfGrid pdfGrid = this.CreatePdfGrid(dataGrid, collectionView, exportOption, pdfDocument);

            // With every column excluded the grid is returned with no columns and no header.
            if (exportOption.Columns.Count() == 0)
            {
                return pdfGrid;
            }

            // canExportGroup needs group export turned on, a grouped view, and not the paged
            // all-pages case. Indent columns are added only in Multiple grouping mode, one per
            // group description. For example, 2 group descriptions and 5 exported columns give 7
            // PDF columns, the first 2 of them indents.
            bool canExportGroup = this.CanExportGroup(collectionView, exportOption);
            bool gridHasGrouping = dataGrid.GroupingMode == GroupingMode.Multiple;
          
            // Initializes columns to PDF grid columns.
            pdfGrid.Columns.Add(canExportGroup && gridHasGrouping ? dataGrid.View.GroupDescriptions.Count + exportOption.Columns.Count() : exportOption.Columns.Count());
            // The indent count matches the indent columns added above, which exist only when
            // groups are exported in multiple grouping mode.
            int indentColumnCount = canExportGroup && gridHasGrouping ? dataGrid.View.GroupDescriptions.Count : 0;
            // Indent columns get a fixed narrow width of 12 whatever width mode applies below, and
            // data-column widths start after them.
            for (int i = 0; i < indentColumnCount; i++)
            {
                pdfGrid.Columns[i].Width = 12f;
            }

            // Three width modes: the grid's on-screen widths, one DefaultColumnWidth for every
            // data column, or, when all columns are fitted on one page, no explicit widths so the
            // PDF grid sizes them itself.
            if (exportOption.CanExportColumnWidth && !exportOption.CanFitAllColumnsInOnePage)
            {
                // indentColumnCount is the first PDF column to receive a width, which keeps the
                // indents at 12.
                this.SetColumnWidth(dataGrid, pdfGrid, exportOption.Columns, indentColumnCount);
            }
            else if (!exportOption.CanFitAllColumnsInOnePage)
            {
                for (int i = indentColumnCount; i < pdfGrid.Columns.Count; i++)
                {
                    pdfGrid.Columns[i].Width = exportOption.DefaultColumnWidth;
                }
            }

            if (exportOption.CanExportHeader)
            {
                // Header and stacked header rows go into pdfGrid.Headers, which is separate from
                // the body Rows filled below.
                this.ExportHeaderToPdf(dataGrid, pdfGrid, exportOption);
            }

            // An empty or null view still returns a grid with its columns and header, so the PDF
            // shows column titles with no data. This return comes before IndentCellStyle is set.
            if (collectionView == null || collectionView.Records.Count == 0)
            {
                //// Empty file needed when SfDataGrid.View is null or records is 0.
                return pdfGrid;
            }

            // A transparent, borderless style shared by the merged indent cells at the start of
            // caption, group summary, record and table summary rows, so the indent area prints
            // blank.
            exportOption.IndentCellStyle = new PdfGridCellStyle()
            {
                Borders =
                {
                    All = new PdfPen(PdfBrushes.Transparent, 0),
                },
                BackgroundBrush = PdfBrushes.Transparent,
            };

            // Rows are appended in a fixed top-to-bottom order: fixed-top unbound rows, top table
            // summaries, top unbound rows, the data, bottom unbound rows, bottom table summaries,
            // then fixed-bottom unbound rows. Which unbound rows each block gets is decided by
            // ExportingHelper.GetUnboundRows from the position and belowSummary pair; this first
            // block passes Top with false.
            if (exportOption.CanExportUnboundRows)
            {
                if (dataGrid.UnboundRows.Any(x => x.Position == DataGridUnboundRowPosition.FixedTop))
                {
                    this.ExportUnboundRowsToPdf(dataGrid, pdfGrid, exportOption, DataGridUnboundRowPosition.Top, false);
                }
            }

            if (exportOption.CanExportTableSummary)
            {
                // TableSummaryPosition is set just before each call because
                // ExportTableSummariesToPdf reads it to choose the rows, the style and the cell
                // type; after the second call it stays at Bottom.
                exportOption.TableSummaryPosition = SummaryRowPosition.Top;
                this.ExportTableSummariesToPdf(dataGrid, pdfGrid, collectionView, exportOption);
            }

            if (exportOption.CanExportUnboundRows)
            {
                if (dataGrid.UnboundRows.Any(x => x.Position == DataGridUnboundRowPosition.Top))
                {
                    this.ExportUnboundRowsToPdf(dataGrid, pdfGrid, exportOption, DataGridUnboundRowPosition.Top, true);
                }
            }

            // The paged view is used only for the all-pages case; every other case exports the
            // view's current records.
            var pagedCollectionView = collectionView as PagedCollectionView;
            if (canExportGroup)
            {
                this.ExportGroupToPdf(dataGrid, collectionView, pdfGrid, exportOption, pdfDocument);
            }
            else if (exportOption.CanExportAllPages && pagedCollectionView != null)
            {
                // Clearing CanExportGroups on the shared option makes the bottom unbound and table
                // summary rows that follow use no group indent, and the flag stays cleared on the
                // option after this export.
                exportOption.CanExportGroups = false;
                if (!pagedCollectionView.UseOnDemandPaging)
                {
                    // Without on-demand paging the full internal list is exported as raw items
                    // with records null, so ExportRecordToPdf takes its pagedRecords branch and
                    // has no RecordEntry for any row.
                    var tempPagedItem = pagedCollectionView.GetInternalList();
                    this.ExportRecordToPdf(dataGrid, null, pdfGrid, exportOption, pdfDocument, null!, tempPagedItem);
                    tempPagedItem = null;
                    pagedCollectionView = null;
                }
                else
                {
                    // With on-demand paging only the records currently loaded in the view are
                    // available, so just those are exported.
                    this.ExportRecordToPdf(dataGrid, collectionView.Records, pdfGrid, exportOption, pdfDocument, null!);
                }
            }
            else
            {
                // Ungrouped, non-paged case: each record of the view becomes one PDF row, in view
                // order.
                this.ExportRecordToPdf(dataGrid, collectionView.Records, pdfGrid, exportOption, pdfDocument, null!);
            }

            if (exportOption.CanExportUnboundRows)
            {
                if (dataGrid.UnboundRows.Any(x => x.Position == DataGridUnboundRowPosition.Bottom))
                {
                    this.ExportUnboundRowsToPdf(dataGrid, pdfGrid, exportOption, DataGridUnboundRowPosition.Bottom, false);
                }
            }

            if (exportOption.CanExportTableSummary)
            {
                exportOption.TableSummaryPosition = SummaryRowPosition.Bottom;
                this.ExportTableSummariesToPdf(dataGrid, pdfGrid, collectionView, exportOption);
            }

            if (exportOption.CanExportUnboundRows)
            {
                if (dataGrid.UnboundRows.Any(x => x.Position == DataGridUnboundRowPosition.FixedBottom))
                {
                    this.ExportUnboundRowsToPdf(dataGrid, pdfGrid, exportOption, DataGridUnboundRowPosition.Bottom, true);
                }
            }
            
            // Only the constructor of SwitchColumnExportingController is used; it receives the
            // document and the finished grid, and the instance is not kept. It runs last, after
            // every row exists.
            if (exportOption.CanExportSwitchColumnAsFormFields)
                new SwitchColumnExportingController(pdfDocument, pdfGrid);
            return pdfGrid;
        }

        /// <summary>
        /// Builds the grid like ExportToPdfGrid but without unbound rows, table summaries or group
        /// captions; only rows whose data is in selectedItems are added, with a null group.
        /// Matching uses Contains on the ObservableCollection, so each row check scans the whole
        /// selection.
        /// </summary>
        internal PdfGrid ExportSelectedRowsToPdfGrid(SfDataGrid dataGrid, ObservableCollection<object> selectedItems, DataGridPdfExportingOption exportOption, PdfDocument pdfDocument)
        {
            PdfGrid pdfGrid = this.CreatePdfGrid(dataGrid, dataGrid.View, exportOption, pdfDocument);

            // A null selection or no exported columns returns an empty grid without header rows.
            if (selectedItems == null || exportOption.Columns.Count() == 0)
            {
                return pdfGrid;
            }

            bool canExportGroup = this.CanExportGroup(dataGrid.View, exportOption);
            bool gridHasGrouping = dataGrid.GroupingMode == GroupingMode.Multiple;

            //// Initializes columns to PDF grid columns.
            pdfGrid.Columns.Add(canExportGroup && gridHasGrouping ? dataGrid.View.GroupDescriptions.Count + exportOption.Columns.Count() : exportOption.Columns.Count());
            int indentColumnCount = canExportGroup && gridHasGrouping ? dataGrid.View.GroupDescriptions.Count : 0;
            for (int i = 0; i < indentColumnCount; i++)
            {
                pdfGrid.Columns[i].Width = 12f;
            }

            if (exportOption.CanExportColumnWidth && !exportOption.CanFitAllColumnsInOnePage)
            {
                this.SetColumnWidth(dataGrid, pdfGrid, exportOption.Columns, indentColumnCount);
            }
            else if (!exportOption.CanFitAllColumnsInOnePage)
            {
                for (int i = indentColumnCount; i < pdfGrid.Columns.Count; i++)
                {
                    pdfGrid.Columns[i].Width = exportOption.DefaultColumnWidth;
                }
            }

            if (exportOption.CanExportHeader)
            {
                this.ExportHeaderToPdf(dataGrid, pdfGrid, exportOption);
            }

            exportOption.IndentCellStyle = new PdfGridCellStyle()
            {
                Borders =
                {
                    All = new PdfPen(PdfBrushes.Transparent, 0),
                },
                BackgroundBrush = PdfBrushes.Transparent,
            };

            var pagedCollectionView = dataGrid.View as PagedCollectionView;
            // In this branch the selected items are taken from the full internal list.
            if (pagedCollectionView != null && !pagedCollectionView.UseOnDemandPaging && exportOption.CanExportAllPages)
            {
                exportOption.CanExportGroups = false;
                // Here the whole internal list is filtered, so selected items on other pages are
                // included, and rows follow the list's order rather than the order in which items
                // were selected.
                var tempPagedItem = pagedCollectionView.GetInternalList().Cast<object>().Where(item => selectedItems.Contains(item)).ToList();
                this.ExportRecordToPdf(dataGrid, null, pdfGrid, exportOption, pdfDocument, null!, tempPagedItem);
                tempPagedItem = null;
                pagedCollectionView = null;
            }
            else
            {
                // Otherwise only the view's current Records are checked, keeping view order;
                // selected items not among those records are not exported.
                RecordsList upcomingRecords = new RecordsList();
                foreach (RecordEntry record in dataGrid.View.Records)
                {
                    if (selectedItems.Contains(record.Data))
                    {
                        upcomingRecords.Add(record);
                    }
                }

                this.ExportRecordToPdf(dataGrid, upcomingRecords, pdfGrid, exportOption, pdfDocument, null!);
            }
            
            return pdfGrid;
        }

        /// <summary>
        /// Adds one PDF row per record, or per raw item in the paged case. RecordStyle is created
        /// on first use and reused by later calls with the same option object, and grid colours are
        /// copied into it only at that creation. The same style instance is assigned to every row,
        /// and its borders are reset from GridLineType on each call.
        /// </summary>
        internal void ExportRecordToPdf(
            SfDataGrid dataGrid,
            IRecordsEntryList? records,
            PdfGrid pdfGrid,
            DataGridPdfExportingOption exportOption,
            PdfDocument pdfDocument,
            Group group,
            IEnumerable? pagedRecords = null)
        {
            if (exportOption.CanApplyGridStyle && exportOption.RecordStyle == null)
            {
                exportOption.RecordStyle = new PdfGridCellStyle();
                exportOption.RecordStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
                this.ApplyGridStyle(dataGrid.DefaultStyle, exportOption.RecordStyle, ExportCellType.RecordCell);
            }
            else if (exportOption.RecordStyle == null)
            {
                exportOption.RecordStyle = new PdfGridCellStyle();
                exportOption.RecordStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
            }

            PdfGridCellStyle cellStyle = exportOption.RecordStyle;

            // Borders are written onto the shared RecordStyle, so they also reach every row
            // already given this style.
            this.SetHeaderAndRecordCellBorders(cellStyle, exportOption);

            // RecordEntry lists are used unless a paged item list is supplied while all pages are
            // exported; in that case pagedRecords sets the row count instead.
            if (records != null && (pagedRecords == null || !exportOption.CanExportAllPages))
            {
                for (int i = 0; i < records.Count; i++)
                {
                    var pdfRow = pdfGrid.Rows.Add();

                    ////The Style of the row appears when the event is triggered.
                    pdfRow.Style = cellStyle;

                    this.SetRowHeight(pdfRow, exportOption, dataGrid.RowHeight);
                    this.ExportDataGridRecordToPdf(dataGrid, records[i], pdfRow, exportOption, group, null!);
                }
            }
            else if (pagedRecords != null && exportOption.CanExportAllPages)
            {
                // Only an IList supplies items here; any other IEnumerable passed as pagedRecords
                // adds no rows.
                if (pagedRecords is IList values)
                {
                    RecordEntry record = null!;
                    for (int i = 0; i < values.Count; i++)
                    {
                        PdfGridRow pdfRow = pdfGrid.Rows.Add();

                        ////The Style of the row appears when the event is triggered.
                        pdfRow.Style = cellStyle;
                        this.SetRowHeight(pdfRow, exportOption, dataGrid.RowHeight);
                        // A RecordEntry is paired by position when records is also supplied and
                        // long enough; otherwise the row is exported from the raw item alone.
                        if (records != null && records.Count > i)
                        {
                            record = records[i];
                        }

                        this.ExportDataGridRecordToPdf(dataGrid, record, pdfRow, exportOption, group, values[i]!);
                        // Clearing record stops a row past the end of records from reusing the
                        // previous row's entry.
                        record = default!;
                    }

                    values = null;
                }
            }
        }

        /// <summary>
        /// Leaves the height unset when auto-fit is on, so rows size to their content. Otherwise
        /// the grid's row height is divided by 1.5, so a 48 high grid row becomes 32 in the PDF;
        /// without CanExportRowHeight the fixed DefaultRowHeight is used.
        /// </summary>
        private void SetRowHeight(PdfGridRow row, DataGridPdfExportingOption exportOption, double rowHeight)
        {
            if (exportOption.CanAutoFitRowHeight)
            {
                return;
            }

            if (exportOption.CanExportRowHeight)
            {
                row.Height = (float)(rowHeight / 1.5);
            }
            else
            {
                row.Height = exportOption.DefaultRowHeight;
            }
        }

        /// <summary>
        /// Writes the grid-line choice onto a style: None hides all edges, Both shows all,
        /// Horizontal shows top and bottom only, Vertical shows left and right only. Any other
        /// value leaves the style's borders untouched. The pens are the shared static ones,
        /// assigned by reference.
        /// </summary>
        private void SetHeaderAndRecordCellBorders(PdfGridCellStyle style, DataGridPdfExportingOption exportOption)
        {
            if (exportOption.GridLineType == GridLineType.None)
            {
                style.Borders.All = DataGridPdfExportingController.invisibleBorder;
            }
            else if (exportOption.GridLineType == GridLineType.Both)
            {
                style.Borders.All = DataGridPdfExportingController.visibleborder;
            }
            else if (exportOption.GridLineType == GridLineType.Horizontal)
            {
                //// Header border style
                style.Borders.Top = DataGridPdfExportingController.visibleborder;
                style.Borders.Bottom = DataGridPdfExportingController.visibleborder;
                style.Borders.Left = DataGridPdfExportingController.invisibleBorder;
                style.Borders.Right = DataGridPdfExportingController.invisibleBorder;
            }
            else if (exportOption.GridLineType == GridLineType.Vertical)
            {
                //// Header border style
                style.Borders.Top = DataGridPdfExportingController.invisibleBorder;
                style.Borders.Bottom = DataGridPdfExportingController.invisibleBorder;
                style.Borders.Left = DataGridPdfExportingController.visibleborder;
                style.Borders.Right = DataGridPdfExportingController.visibleborder;
            }
        }

        /// <summary>
        /// Adds one column-title row plus one row per stacked header row when stacked headers are
        /// exported. Stacked rows fill the header rows from exportOption.RowIndex upward and the
        /// titles go in the last header row; for example, 2 stacked rows give 3 header rows,
        /// stacked at 0 and 1 and titles at 2. RowIndex is advanced here but not reset, so it must
        /// hold the first header row's index on entry.
        /// </summary>
        internal void ExportHeaderToPdf(SfDataGrid dataGrid, PdfGrid pdfGrid, DataGridPdfExportingOption exportOption)
        {
            int headerRowCount = 1;
           

            if (exportOption.CanExportStackedHeaders && dataGrid.StackedHeaderRows.Count > 0)
            {
                headerRowCount += dataGrid.StackedHeaderRows.Count;
            }

            pdfGrid.Headers.Add(headerRowCount); //// Header for Stacked header row and header row

            for (int rowIndex = 0; rowIndex < headerRowCount; rowIndex++)
            {
                // Each header row gets its height from the grid's header row height under the same
                // rules as body rows.
                this.SetRowHeight(pdfGrid.Headers[rowIndex], exportOption, dataGrid.HeaderRowHeight);
            }

            if (exportOption.CanExportStackedHeaders && dataGrid.StackedHeaderRows.Count > 0)
            {
                for (int i = 0; i < dataGrid.StackedHeaderRows.Count; i++)
                {
                    // RowIndex is the header row ExportStackedHeaderToPdf fills, so it is advanced
                    // after each stacked row.
                    this.ExportStackedHeaderToPdf(dataGrid, pdfGrid, exportOption, dataGrid.StackedHeaderRows[i]);
                    exportOption.RowIndex++;
                }
            }

            int indentColumnCount = 0;
            // Indent columns exist only in Multiple grouping with group export on; the title row
            // then merges them into its first cell.
            if (exportOption.CanExportGroups && dataGrid.GroupingMode == GroupingMode.Multiple)
            {
                indentColumnCount = dataGrid.View.GroupDescriptions.Count;
            }

            int cellIndex = indentColumnCount;
            //// Merge grouped columns cell
            if (indentColumnCount != 0)
            {
                // The first title cell spans all indents plus the first data column, so the first
                // column's title sits in cell 0. For example, with 2 indents cell 0 spans 3
                // columns and the second data column's title goes in cell 3.
                pdfGrid.Headers[headerRowCount - 1].Cells[0].ColumnSpan = indentColumnCount + 1;
            }

            // HeaderStyle is created once per option object with a 10 point Helvetica font when
            // the caller gave none.
            if(exportOption.HeaderStyle == null)
            {
                exportOption.HeaderStyle = new PdfGridCellStyle();
                exportOption.HeaderStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
            }

            // Unlike record styles, the grid's header colours are applied on every export when
            // CanApplyGridStyle is set, overwriting colours in a caller-supplied HeaderStyle.
            if (exportOption.CanApplyGridStyle)            
            {
                this.ApplyGridStyle(dataGrid.DefaultStyle, exportOption.HeaderStyle, ExportCellType.HeaderCell);
            }

            this.SetHeaderAndRecordCellBorders(exportOption.HeaderStyle, exportOption);

            // Each title cell gets its own clone of HeaderStyle, so a CellExporting handler that
            // changes one cell's style leaves the others alone.
            foreach (var column in exportOption.Columns)
            {
                //// Clone the header cell style
                PdfGridCellStyle headerCellStyle = exportOption.HeaderStyle.Clone() as PdfGridCellStyle;

                // Maps the column position to a header cell: the first data column uses cell 0,
                // which carries the merged indent span, and the others keep their PDF column
                // index.
                int gridCellIndex = indentColumnCount == cellIndex ? 0 : cellIndex;

                // If stacked header visible, above header cell will be merged accordingly
                PdfGridCell headerCell = pdfGrid.Headers[headerRowCount - 1].Cells[gridCellIndex];
                if (exportOption.CanExportStackedHeaders && dataGrid.StackedHeaderRows.Count > 0)
                {
                    // The column's index is taken in the grid's scrolling coordinates, and
                    // GetHeightLimit is asked about the last stacked row above the titles. A
                    // positive result moves the title up that many rows and spans it down to the
                    // title row; for example, 1 with 3 header rows puts the title in row 1 with
                    // RowSpan 2.
                    var headerCellIndex = dataGrid.Columns.IndexOf(column) + GridIndexResolver.ResolveToScrollColumnIndex(dataGrid, 0);
                    var rowSpanIndex = dataGrid.GetHeightLimit(new CoveredCellInfo(headerCellIndex, headerCellIndex), headerRowCount - 1 - 1);
                    //// Spanning the Header.
                    if (rowSpanIndex > 0)
                    {
                        headerCell = pdfGrid.Headers[headerRowCount - 1 - rowSpanIndex].Cells[gridCellIndex];
                        headerCell.RowSpan = rowSpanIndex + 1;
                        // The first data column keeps its indent merge when moved up, so the
                        // spanned cell still covers the indent columns.
                        if (indentColumnCount == cellIndex)
                        {
                            headerCell.ColumnSpan = indentColumnCount + 1;
                        }
                    }
                }

                headerCell.Style = headerCellStyle;
                this.SetColumnAlignment(column, ExportCellType.HeaderCell, headerCell);

                // A null HeaderText falls back to the MappingName.
                var value = column.HeaderText ?? column.MappingName;

                // Triggers the CellExporting event to allow users to modify the header cell value or its style.
                if (CellExporting is { } cellExporting)
                {
                    DataGridCellPdfExportingEventArgs cellExportingEventArgs = new DataGridCellPdfExportingEventArgs(headerCell, ExportCellType.HeaderCell, value, column.MappingName);
                    cellExporting.Invoke(dataGrid, cellExportingEventArgs);
                    // With a handler attached the title is written only if the handler did not set
                    // Handled and left a non-null value; a Handled cell stays as the handler left
                    // it.
                    if (!cellExportingEventArgs.Handled && cellExportingEventArgs.CellValue != null)
                    {
                        headerCell.Value = cellExportingEventArgs.CellValue.ToString();
                    }
                }
                else if (value != null)
                {
                    headerCell.Value = value.ToString();
                }

                cellIndex++;
            }
        }

        /// <summary>
        /// Fills the stacked header row at exportOption.RowIndex, merging each stacked column
        /// across the runs of child columns it covers. Grid column indices are in scrolling
        /// coordinates, so ResolveToScrollColumnIndex offsets are added and removed along the way,
        /// and excluded columns are subtracted from each span so the merge matches the exported
        /// columns.
        /// </summary>
        internal void ExportStackedHeaderToPdf(SfDataGrid dataGrid, PdfGrid pdfGrid, DataGridPdfExportingOption exportOption, DataGridStackedHeaderRow stackedHeaderRow)
        {
            var packedHeaderRow = pdfGrid.Headers[exportOption.RowIndex];
            int indentColumnCount = exportOption.CanExportGroups && dataGrid.GroupingMode == GroupingMode.Multiple ? dataGrid.View.GroupDescriptions.Count : 0;
            //// Merge if grouping exists.
            if (indentColumnCount != 0)
            {
                // Indents are merged into cell 0 of the stacked row so the stacked cells start
                // after them.
                pdfGrid.Headers[exportOption.RowIndex].Cells[0].ColumnSpan = indentColumnCount;
            }

            // StackedHeaderStyle is created once per option object with a 10 point Helvetica font
            // when none was given.
            if (exportOption.StackedHeaderStyle == null)
            {
                exportOption.StackedHeaderStyle = new PdfGridCellStyle();
                exportOption.StackedHeaderStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
            }

            if (exportOption.CanApplyGridStyle)
            {
                this.ApplyGridStyle(dataGrid.DefaultStyle, exportOption.StackedHeaderStyle, ExportCellType.StackedHeaderCell, exportOption);
            }

            this.SetHeaderAndRecordCellBorders(exportOption.StackedHeaderStyle, exportOption);
            foreach (var stackedcolumn in stackedHeaderRow.Columns)
            {
                // Each stacked cell gets its own style clone so per-cell handler changes stay
                // local.
                PdfGridCellStyle stackedHeaderCellStyle = exportOption.StackedHeaderStyle.Clone() as PdfGridCellStyle;

                //// Merge stacked header cell
                var seqIndex = stackedHeaderRow.Columns.IndexOf(stackedcolumn);
                // Child column indices are sorted, then any that intersect another stacked column
                // of the same row are removed; below the top stacked row only columns also under
                // the parent row's stacked column are kept.
                var cellRange = dataGrid.GetChildSequence(stackedcolumn, exportOption.RowIndex);
                cellRange.Sort();

                cellRange = cellRange.Except(dataGrid.GetIntersectedChildColumn(cellRange, stackedHeaderRow, stackedcolumn)).ToList();

                if (exportOption.RowIndex - 1 >= 0)
                {
                    var colSeq = dataGrid.CheckChildSequence(cellRange, dataGrid.StackedHeaderRows[exportOption.RowIndex - 1], stackedcolumn);
                    cellRange = colSeq.Intersect(cellRange).ToList();
                }

                // Splits the sorted indices into consecutive runs: each number is keyed by the
                // last number of the unbroken run that starts at it, so members of one run share a
                // key. For example, 1, 2, 3, 6, 7 give keys 3, 3, 3, 7, 7 and so the runs {1, 2,
                // 3} and {6, 7}, each becoming its own merged cell.
                var groups = cellRange.GroupBy(num => cellRange.Where(candidate => candidate >= num)
                                .OrderBy(candidate => candidate)
                                .TakeWhile((candidate, index) => candidate == num + index).Last())
                                .Select(seq => seq.OrderBy(num => num));

                foreach (var group in groups)
                {
                    var columnRange = group.ToList();
                    // The run's ends are shifted by the grid's scrolling start column index,
                    // giving groupleft and groupright in scroll coordinates.
                    var groupright = columnRange.Max() + GridIndexResolver.ResolveToScrollColumnIndex(dataGrid,0);
                    var groupleft = columnRange.Min() + GridIndexResolver.ResolveToScrollColumnIndex(dataGrid, 0);
                    // A run starting where the indents end begins at cell 0, matching the merged
                    // first cell of the title row.
                    var highindex1 = groupleft == indentColumnCount ? 0 : groupleft;
                    var highindex2 = groupright;
                    // The span is inclusive: a run from 2 to 4 spans 3 cells.
                    int colspan = highindex2 - highindex1 + 1;

                    //// Frozen columns are not considered in export. So merge cell fills with frozen columns.
                    if (exportOption.ExcludedColumns.Count > 0)
                    {
                        // Excluded columns have no PDF column, so the start moves left by the
                        // excluded columns before groupleft, and the span shrinks by those from
                        // groupleft up to but not including groupright. For example, with a scroll
                        // start index of 0, column 1 excluded and a run from 2 to 4, the start
                        // becomes 1 and the span stays 3.
                        int countfreezed = 0;
                        var excludedColumns = exportOption.ExcludedColumns.Select(col => dataGrid.Columns.IndexOf(dataGrid.Columns[col]) + GridIndexResolver.ResolveToScrollColumnIndex(dataGrid, 0));

                        if (highindex1 > 0)
                        {
                            countfreezed = excludedColumns.Count(index => Enumerable.Range(0, groupleft).Contains(index));
                            highindex1 = highindex1 - countfreezed <= 0 ? 0 : highindex1 - countfreezed;
                        }
                        if (highindex1 != 0)
                        {
                            // A start that falls at or before the scroll start index is moved to
                            // cell 0 and the span is widened by that index so its right edge stays
                            // put.
                            if (highindex1 - GridIndexResolver.ResolveToScrollColumnIndex(dataGrid, 0) <= 0)
                            {
                                highindex1 = 0;
                                colspan += GridIndexResolver.ResolveToScrollColumnIndex(dataGrid, 0);
                            }
                        }

                        countfreezed = excludedColumns.Count(index => Enumerable.Range(groupleft, groupright - groupleft).Contains(index));
                        colspan -= countfreezed;
                        // A run at the indent boundary whose span does not reach past the indents
                        // is dropped by zeroing its span.
                        if (groupleft == indentColumnCount && colspan - groupleft <= 0)
                            colspan = 0;
                    }

                    // Only positive spans create a cell; dropped runs leave their cells empty.
                    if (colspan > 0)
                    {
                        PdfGridCell pdfGridCell = packedHeaderRow.Cells[highindex1];
                        // GetHeightLimit is asked about the row above; a positive result moves the
                        // cell up that many rows and spans it down to this row, as for the column
                        // titles.
                        var rowSpanIndex = dataGrid.GetHeightLimit(new CoveredCellInfo(groupleft, groupright), exportOption.RowIndex - 1);
                        //// Spanning the Header.
                        if (rowSpanIndex > 0)
                        {
                            pdfGridCell = pdfGrid.Headers[exportOption.RowIndex - rowSpanIndex].Cells[highindex1];
                            pdfGridCell.RowSpan = rowSpanIndex + 1;
                        }

                        pdfGridCell.ColumnSpan = colspan;
                        this.SetColumnAlignmentForStackedHeader(stackedcolumn, ExportCellType.StackedHeaderCell, pdfGridCell);

                        pdfGridCell.Style = stackedHeaderCellStyle;
                        var value = stackedcolumn.Text ?? stackedcolumn.MappingName;
                        if (CellExporting != null)
                        {
                            DataGridCellPdfExportingEventArgs eventArgs = new DataGridCellPdfExportingEventArgs(pdfGridCell, ExportCellType.StackedHeaderCell, value, stackedcolumn.MappingName);
                            CellExporting.Invoke(dataGrid, eventArgs);
                            if (!eventArgs.Handled && eventArgs.CellValue != null)
                            {
                                // The handler's value is stored as the object itself, not as its
                                // text as with the column titles.
                                pdfGridCell.Value = eventArgs.CellValue;
                            }

                            eventArgs = null;
                        }
                        else if (value != null)
                        {
                            pdfGridCell.Value = value.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exports every non-empty top-level group of the view. GroupCaptionStyle is created once
        /// per option object, while its borders are rewritten on each call: top and bottom only for
        /// Horizontal and Both, hidden for any other grid line type. Rows go through the PdfGrid
        /// property, which is the same grid ExportToPdfGrid passes in.
        /// </summary>
        internal void ExportGroupToPdf(
            SfDataGrid dataGrid,
            ICollectionViewAdv collectionView,
            PdfGrid pdfGrid,
            DataGridPdfExportingOption exportOption,
            PdfDocument pdfDocument)
        {
            // An ungrouped view adds nothing.
            if (collectionView.Groups == null)
            {
                return;
            }

            if (exportOption.CanApplyGridStyle && exportOption.GroupCaptionStyle == null)
            {
                exportOption.GroupCaptionStyle = new PdfGridCellStyle();
                exportOption.GroupCaptionStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
                this.ApplyGridStyle(dataGrid.DefaultStyle, exportOption.GroupCaptionStyle, ExportCellType.GroupCaptionCell);
            }
            else if (exportOption.GroupCaptionStyle == null)
            {
                exportOption.GroupCaptionStyle = new PdfGridCellStyle();
                exportOption.GroupCaptionStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
            }


            var groupHeaderStyle = exportOption.GroupCaptionStyle;
            if ((exportOption.GridLineType == GridLineType.Horizontal || exportOption.GridLineType == GridLineType.Both)
                && groupHeaderStyle != null)
            {
                groupHeaderStyle.Borders.Top = DataGridPdfExportingController.visibleborder;
                groupHeaderStyle.Borders.Bottom = DataGridPdfExportingController.visibleborder;
                groupHeaderStyle.Borders.Left = DataGridPdfExportingController.invisibleBorder;
                groupHeaderStyle.Borders.Right = DataGridPdfExportingController.invisibleBorder;
            }
            else
            {
                groupHeaderStyle.Borders.All = DataGridPdfExportingController.invisibleBorder;
            }


            foreach (Group group in collectionView.Groups)
            {
                // Groups with no items produce no caption or rows.
                if (group.ItemsCount > 0)
                {
                    this.ExportGrouptoPdf(dataGrid, group, this.PdfGrid!, pdfDocument, exportOption, groupHeaderStyle);
                }
            }
        }

        /// <summary>
        /// Walks one group depth first: its caption row, then either its child groups in order or,
        /// at the bottom level, its records followed by one summary row per group summary row
        /// definition. A group whose IsGroups is false adds nothing.
        /// </summary>
        private void ExportGrouptoPdf(SfDataGrid dataGrid, Group group, PdfGrid pdfGrid, PdfDocument pdfDocument, DataGridPdfExportingOption exportOption, PdfGridCellStyle groupStyle)
        {
            if (group.IsGroups)
            {
                this.ExportGroupCaptionToPdf(dataGrid, group, pdfGrid, pdfDocument, exportOption, groupStyle);

                if (!group.IsBottomLevel)
                {
                    foreach (Group childGroup in group.Groups)
                    {
                        if (childGroup.ItemsCount > 0)
                        {
                            this.ExportGrouptoPdf(dataGrid, childGroup, pdfGrid, pdfDocument, exportOption, groupStyle);
                        }
                    }
                }
                else
                {
                    // The group is passed so each record row is indented by the group's level.
                    this.ExportRecordToPdf(dataGrid, group.Records, pdfGrid, exportOption, pdfDocument, group!);

                    if (exportOption.CanExportGroupSummary)
                    {
                        if (dataGrid.GroupSummaryRows.Count > 0)
                        {
                            // rowIndex selects both the summary row definition and its matching
                            // entry among the group's summaries.
                            for (int rowIndex = 0; rowIndex < dataGrid.GroupSummaryRows.Count; rowIndex++)
                            {
                                this.ExportGroupsSummaryToPdf(dataGrid, group, pdfGrid, pdfDocument, exportOption, rowIndex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one caption row for a group. Captions are indented one level less than their
        /// records, Level - 1 cells in Multiple mode, so a level 2 caption merges 1 indent cell and
        /// starts at cell 1. With summary details the text goes in the summary columns' cells, or
        /// into one cell spanning the rest of the row when ShowSummaryInRow is set; without them a
        /// single caption text spans the rest of the row.
        /// </summary>
        private void ExportGroupCaptionToPdf(
            SfDataGrid dataGrid,
            Group group,
            PdfGrid pdfGrid,
            PdfDocument pdfDocument,
            DataGridPdfExportingOption exportOption,
            PdfGridCellStyle groupStyle)
        {
            string displayText = string.Empty;
            PdfGridCell? groupCaptionCell = null;

            var groupCaptionRow = pdfGrid.Rows.Add();
            this.SetRowHeight(groupCaptionRow, exportOption, dataGrid.RowHeight);
            ////The Style of the row appears when the event is triggered.
            groupCaptionRow.Style = groupStyle;
            bool gridHasGrouping = dataGrid.GroupingMode == GroupingMode.Multiple;
            int indentColumnCount = group != null && gridHasGrouping ? (group.Level - 1) : 0;
            if (indentColumnCount != 0)
            {
                groupCaptionRow.Cells[0].Style = exportOption.IndentCellStyle;
                groupCaptionRow.Cells[0].ColumnSpan = indentColumnCount;
            }

            // Trigger the PdfRowExporting Event and modify the GroupCaptionStyle as well as 
            // DataGridPdfRowExportingEventArgs.PdfGridRow and DataGridPdfRowExportingEventArgs.DataGridPdfStyle.
            if (RowExporting != null)
            {
                // Handlers receive a clone of GroupCaptionStyle to edit, while the row itself
                // keeps the shared style.
                DataGridRowPdfExportingEventArgs eventArgs = new DataGridRowPdfExportingEventArgs(groupCaptionRow, pdfGrid, ExportRowType.CaptionSummaryRow, exportOption.GroupCaptionStyle.Clone() as PdfGridCellStyle);
                this.RowExporting(dataGrid, eventArgs);
            }

            if (group?.SummaryDetails != null)
            {
                // The number of columns that fit on the first page, used as the page width on
                // every page when drawing outer borders; with all columns on one page it is the
                // PDF column count.
                var fitedWidth = exportOption.CanFitAllColumnsInOnePage ? this.PdfGrid!.Columns.Count : this.GetNumberOfColumnsInEachPage(exportOption)["Page0"];
                var rightExtraBorders = 0;
                var summaryColumns = group.SummaryDetails.SummaryRow.SummaryColumns;
                foreach (var summaryColumn in summaryColumns)
                {
                    // Summary columns that resolve to a negative index, such as excluded ones, are
                    // skipped.
                    int cellIndex = ExportingHelper.ResolveSummaryColumnIndex(dataGrid, summaryColumn.MappingName, exportOption.ExcludedColumns);
                    if (cellIndex < 0)
                    {
                        continue;
                    }

                    displayText = ExportingHelper.GetGroupCaptionSummaryText(dataGrid, group, summaryColumn);
                    // In row mode the caption cell starts after the indents and spans every
                    // remaining PDF column.
                    if (group.SummaryDetails.SummaryRow.ShowSummaryInRow)
                    {
                        groupCaptionCell = groupCaptionRow.Cells[indentColumnCount];
                        groupCaptionCell.ColumnSpan = this.PdfGrid!.Columns.Count - indentColumnCount;
                        if (exportOption.GridLineType != GridLineType.Vertical && exportOption.GridLineType != GridLineType.Both)
                        {
                            groupCaptionCell.Style.Borders = groupStyle.Borders;
                        }
                        else if (exportOption.GridLineType == GridLineType.Vertical)
                        {
                            groupCaptionCell.Style.Borders = new PdfBorders() { Right = DataGridPdfExportingController.visibleborder, Left = DataGridPdfExportingController.visibleborder, Bottom = DataGridPdfExportingController.invisibleBorder, Top = DataGridPdfExportingController.invisibleBorder };
                        }
                        else
                        {
                            groupCaptionCell.Style.Borders = new PdfBorders() { All = DataGridPdfExportingController.visibleborder };
                        }
                    }
                    else
                    {
                        // In column mode the cell is offset by every group description's indent,
                        // not only this caption's, so it lines up with the record cells of the
                        // deepest group level.
                        groupCaptionCell = groupCaptionRow.Cells[cellIndex + (gridHasGrouping ? dataGrid.View.GroupDescriptions.Count : 0)];
                    }

                    groupCaptionCell.StringFormat.Alignment = PdfTextAlignment.Left;
                    groupCaptionCell.StringFormat.LineAlignment = PdfVerticalAlignment.Middle;

                    if (CellExporting != null)
                    {
                        var eventArgs = new DataGridCellPdfExportingEventArgs(groupCaptionCell, ExportCellType.GroupCaptionCell, displayText, summaryColumn.MappingName);
                        CellExporting.Invoke(dataGrid, eventArgs);
                        if (eventArgs.Handled)
                        {
                            // A Handled cell ends the whole method, so later summary columns and
                            // the border pass below are skipped for this row.
                            return;
                        }

                        // A null value from the handler writes an empty string.
                        displayText = eventArgs.CellValue?.ToString();

                        groupCaptionCell.Value = displayText != null ? displayText : string.Empty;
                    }
                    else if (displayText != null)
                    {
                        groupCaptionCell.Value = displayText.ToString();
                    }
                }

                if (!group.SummaryDetails.SummaryRow.ShowSummaryInRow)
                {
                    // Each cell after the indents gets the caption borders, then
                    // DrawSummaryCellsBorder outlines the row page by page; rightExtraBorders
                    // carries the next page's right edge from cell to cell.
                    for (int cellIndex = gridHasGrouping ? dataGrid.View.GroupDescriptions.Count : 0; cellIndex < this.PdfGrid!.Columns.Count; cellIndex++)
                    {
                        var cell = groupCaptionRow.Cells[cellIndex];

                        cell.Style.Borders = groupStyle.Borders;
                        this.DrawSummaryCellsBorder(cellIndex, fitedWidth, exportOption, ref cell, ref rightExtraBorders);

                    }
                }
            }
            else
            {
                // Without summary details the text is the group's own caption, and the group key's
                // text is passed to handlers as the column name.
                displayText = ExportingHelper.GetGroupCaptionSummaryText(dataGrid, group as Group, null);
                if (CellExporting != null)
                {
                    var eventArgs = new DataGridCellPdfExportingEventArgs(groupCaptionRow.Cells[indentColumnCount], ExportCellType.GroupCaptionCell, displayText, group.Key.ToString());
                    this.CellExporting(dataGrid, eventArgs);
                    if (!eventArgs.Handled && eventArgs.CellValue != null)
                    {
                        groupCaptionRow.Cells[indentColumnCount].Value = eventArgs.CellValue.ToString();
                    }
                }
                else if (displayText != null)
                {
                    groupCaptionRow.Cells[indentColumnCount].Value = displayText.ToString();
                }

                groupCaptionCell = groupCaptionRow.Cells[indentColumnCount];
                if (exportOption.GridLineType != GridLineType.Vertical && exportOption.GridLineType != GridLineType.Both)
                {
                    groupCaptionCell.Style.Borders = groupStyle.Borders;
                }
                else if (exportOption.GridLineType == GridLineType.Vertical)
                {
                    groupCaptionCell.Style.Borders = new PdfBorders() { Right = DataGridPdfExportingController.visibleborder, Left = DataGridPdfExportingController.visibleborder, Bottom = DataGridPdfExportingController.invisibleBorder, Top = DataGridPdfExportingController.invisibleBorder };
                }
                else
                {
                    groupCaptionCell.Style.Borders = new PdfBorders() { All = DataGridPdfExportingController.visibleborder };
                }

                // The caption spans from the end of its indents to the last PDF column.
                groupCaptionCell.ColumnSpan = this.PdfGrid!.Columns.Count - indentColumnCount;
                groupCaptionCell.StringFormat.Alignment = PdfTextAlignment.Left;
                groupCaptionCell.StringFormat.LineAlignment = PdfVerticalAlignment.Middle;
            }
        }

        /// <summary>
        /// Adds one group summary row for the definition at index groupSummaryRowsCount, using the
        /// matching entry from the group's Details. Indentation follows the caption rule of Level -
        /// 1 cells. Row mode writes one spanning cell; column mode outlines the row and writes each
        /// summary value under its column.
        /// </summary>
        private void ExportGroupsSummaryToPdf(
            SfDataGrid dataGrid,
            Group group,
            PdfGrid pdfGrid,
            PdfDocument pdfDocument,
            DataGridPdfExportingOption exportOption,
            int groupSummaryRowsCount)
        {
            string displayText = string.Empty;

            PdfGridCell? groupSummaryCell = null;

            // Details is read as a GroupRecordEntry and indexed by the same position as
            // dataGrid.GroupSummaryRows, so the two lists must line up.
            SummaryRecordEntry recordEntry = (group.Details as GroupRecordEntry).Summaries[groupSummaryRowsCount];

            var groupSummaryRow = pdfGrid.Rows.Add();
            this.SetRowHeight(groupSummaryRow, exportOption, dataGrid.RowHeight);

            // GroupSummaryStyle is created once per option object, and grid colours are copied in
            // only at creation.
            if (exportOption.CanApplyGridStyle && exportOption.GroupSummaryStyle == null)
            {
                exportOption.GroupSummaryStyle = new PdfGridCellStyle();
                exportOption.GroupSummaryStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
                this.ApplyGridStyle(dataGrid.DefaultStyle, exportOption.GroupSummaryStyle, ExportCellType.GroupSummaryCell);
            }
            else if (exportOption.GroupSummaryStyle == null)
            {
                exportOption.GroupSummaryStyle = new PdfGridCellStyle();
                exportOption.GroupSummaryStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
            }

            var cellStyle = exportOption.GroupSummaryStyle;

            ////The Style of the row appears when the event is triggered.
            groupSummaryRow.Style = cellStyle;

            bool gridHasGrouping = dataGrid.GroupingMode == GroupingMode.Multiple;
            int indentColumnCount = group != null && gridHasGrouping ? (group.Level - 1) : 0;
            if (indentColumnCount != 0)
            {
                groupSummaryRow.Cells[0].Style = exportOption.IndentCellStyle;
                groupSummaryRow.Cells[0].ColumnSpan = indentColumnCount;
            }

            // Triggers the RowExporting event to let user modify the row.
            if (RowExporting != null)
            {
                // Handlers get a clone of the style to edit; the row keeps the shared instance.
                DataGridRowPdfExportingEventArgs eventArgs = new DataGridRowPdfExportingEventArgs(groupSummaryRow, pdfGrid, ExportRowType.GroupSummaryRow, exportOption.GroupSummaryStyle.Clone() as PdfGridCellStyle);
                this.RowExporting(dataGrid, eventArgs);
                eventArgs = null;
            }

            if (recordEntry.SummaryRow.ShowSummaryInRow)
            {
                // In row mode the text covers the whole summary row and goes into the first cell
                // after the indents.
                displayText = ExportingHelper.GetGroupSummaryText(dataGrid, group, dataGrid.View, groupSummaryRowsCount);
                if (CellExporting != null)
                {
                    DataGridCellPdfExportingEventArgs eventArgs = new DataGridCellPdfExportingEventArgs(groupSummaryRow.Cells[indentColumnCount], ExportCellType.GroupSummaryCell, displayText, group.Key.ToString());
                    CellExporting.Invoke(dataGrid, eventArgs);
                    if (!eventArgs.Handled && eventArgs.CellValue != null)
                    {
                        groupSummaryRow.Cells[indentColumnCount].Value = eventArgs.CellValue.ToString();
                    }

                    eventArgs = null;
                }
                else if (displayText != null)
                {
                    groupSummaryRow.Cells[indentColumnCount].Value = displayText.ToString();
                }

                groupSummaryCell = groupSummaryRow.Cells[indentColumnCount];
                // None and any unlisted grid line type hide all edges; Vertical shows the sides,
                // Horizontal top and bottom, Both every edge.
                if (exportOption.GridLineType != GridLineType.Vertical && exportOption.GridLineType != GridLineType.Both && exportOption.GridLineType != GridLineType.Horizontal)
                {
                    groupSummaryCell.Style.Borders = new PdfBorders() { All = DataGridPdfExportingController.invisibleBorder };
                }
                else if (exportOption.GridLineType == GridLineType.Vertical)
                {
                    groupSummaryCell.Style.Borders = new PdfBorders() { Right = DataGridPdfExportingController.visibleborder, Left = DataGridPdfExportingController.visibleborder, Bottom = DataGridPdfExportingController.invisibleBorder, Top = DataGridPdfExportingController.invisibleBorder };
                }
                else if (exportOption.GridLineType == GridLineType.Horizontal)
                {
                    groupSummaryCell.Style.Borders = new PdfBorders() { Right = DataGridPdfExportingController.invisibleBorder, Left = DataGridPdfExportingController.invisibleBorder, Bottom = DataGridPdfExportingController.visibleborder, Top = DataGridPdfExportingController.visibleborder };
                }
                else
                {
                    groupSummaryCell.Style.Borders = new PdfBorders() { All = DataGridPdfExportingController.visibleborder };
                }

                groupSummaryCell.ColumnSpan = this.PdfGrid!.Columns.Count - indentColumnCount;

                groupSummaryCell.StringFormat.Alignment = PdfTextAlignment.Left;
                groupSummaryCell.StringFormat.LineAlignment = PdfVerticalAlignment.Middle;
            }
            else
            {
                foreach (var summaryColumn in recordEntry.SummaryRow.SummaryColumns)
                {
                    // The page-fit count is recomputed and the border pass rerun for every summary
                    // column; each pass starts exportedColumnsCount at 0, so repeated passes give
                    // the same borders.
                    int columnCountInAPage = exportOption.CanFitAllColumnsInOnePage ? this.PdfGrid!.Columns.Count : this.GetNumberOfColumnsInEachPage(exportOption)["Page0"];
                    var exportedColumnsCount = 0;
                    for (int cellIndex = gridHasGrouping ? dataGrid.View.GroupDescriptions.Count : 0; cellIndex < this.PdfGrid!.Columns.Count; cellIndex++)
                    {
                        var cell = groupSummaryRow.Cells[cellIndex];
                        //// Outer Border should be appeared in the left and right side cell. 
                        cell.Style.Borders = cellStyle.Borders;
                        this.DrawSummaryCellsBorder(cellIndex, columnCountInAPage, exportOption, ref cell, ref exportedColumnsCount);
                    }


                    // The value's cell is resolved from the column's mapping name; unresolved or
                    // excluded columns are skipped after the borders are drawn.
                    var cellIndex2 = ExportingHelper.ResolveSummaryColumnIndex(dataGrid, summaryColumn.MappingName, exportOption.ExcludedColumns);
                    if (cellIndex2 < 0)
                    {
                        continue;
                    }

                    //// Retrieve the GroupSummary captionValue from DataGrid 
                    displayText = SummaryCreator.GetSummaryDisplayText(recordEntry, summaryColumn.MappingName, dataGrid.View);

                    // The summary value is placed after all indent columns.
                    groupSummaryCell = groupSummaryRow.Cells[cellIndex2 + (gridHasGrouping ? dataGrid.View.GroupDescriptions.Count : 0)];
                    // The cell is offset by all group description indents so the value sits under
                    // the matching record column of the deepest level, and its text is left
                    // aligned and vertically centred.
                    groupSummaryCell.StringFormat.Alignment = PdfTextAlignment.Left;
                    groupSummaryCell.StringFormat.LineAlignment = PdfVerticalAlignment.Middle;
                    // Handlers can replace the text or style of the summary cell through
                    // CellExporting.
                    this.ExportSummaryCellToPdf(dataGrid, groupSummaryCell, ExportCellType.GroupSummaryCell, displayText, summaryColumn.MappingName);
                }
            }
            recordEntry = null;
        }

        /// <summary>
        /// Copies on-screen widths to PDF columns starting at columnIndex, the first column after
        /// the indents; a column whose ActualWidth is NaN keeps its PDF default width but still
        /// advances the index. For example, with 2 indents the first exported column sets PDF
        /// column 2.
        /// </summary>
        internal void SetColumnWidth(SfDataGrid dataGrid, PdfGrid pdfGrid, IEnumerable<DataGridColumn> columns, int columnIndex)
        {
            foreach (var gridColumn in columns)
            {
                if (!double.IsNaN(gridColumn.ActualWidth))
                {
                    pdfGrid.Columns[columnIndex].Width = (float)gridColumn.ActualWidth;
                }

                columnIndex++;
            }
        }

        /// <summary>
        /// Applies the style of the SfDataGrid to PDF styles
        /// </summary>
        /// <param name="dataGridStyle">The style of the SfDataGrid.</param>
        /// <param name="pdfGridStyle">The PDF style that needs to be applied.</param>
        /// <param name="cellType">the cell type</param>
        /// <param name="exportOption">The export option.</param>
        internal void ApplyGridStyle(DataGridStyle dataGridStyle, PdfGridCellStyle pdfGridStyle, ExportCellType cellType, DataGridPdfExportingOption? exportOption = null)        {
            // Copies the grid's colours into a PDF style: every border brush takes the grid line
            // colour, then background and text colours are chosen by cell type, and indent cells
            // get only a background. Backgrounds are cast to SolidColorBrush, so any other brush
            // type throws InvalidCastException. Cell types not listed keep their background and
            // text colours.
            pdfGridStyle.Borders.Bottom.Brush = ExportingHelper.ConvertToPdfColor(dataGridStyle.GridLineColor);
            pdfGridStyle.Borders.Top.Brush = ExportingHelper.ConvertToPdfColor(dataGridStyle.GridLineColor);
            pdfGridStyle.Borders.Left.Brush = ExportingHelper.ConvertToPdfColor(dataGridStyle.GridLineColor);
            pdfGridStyle.Borders.Right.Brush = ExportingHelper.ConvertToPdfColor(dataGridStyle.GridLineColor);
            if (cellType == ExportCellType.HeaderCell)
            {
                pdfGridStyle.BackgroundBrush = ExportingHelper.ConvertToPdfColor(((SolidColorBrush)dataGridStyle.HeaderRowBackground).Color);
                pdfGridStyle.TextBrush = ExportingHelper.ConvertToPdfColor(dataGridStyle.HeaderRowTextColor);
            }
            else if (cellType == ExportCellType.StackedHeaderCell)
            {
                pdfGridStyle.BackgroundBrush = ExportingHelper.ConvertToPdfColor(((SolidColorBrush)dataGridStyle.StackedHeaderRowBackground).Color);
                pdfGridStyle.TextBrush = ExportingHelper.ConvertToPdfColor(dataGridStyle.StackedHeaderRowTextColor);
            }
            else if (cellType == ExportCellType.TopTableSummaryCell
                || cellType == ExportCellType.BottomTableSummaryCell)
            {
                pdfGridStyle.BackgroundBrush = ExportingHelper.ConvertToPdfColor(((SolidColorBrush)dataGridStyle.TableSummaryRowBackground).Color);
                pdfGridStyle.TextBrush = ExportingHelper.ConvertToPdfColor(dataGridStyle.StackedHeaderRowTextColor);
            }

            else if (cellType == ExportCellType.GroupCaptionCell)
            {
                pdfGridStyle.BackgroundBrush = ExportingHelper.ConvertToPdfColor(((SolidColorBrush)dataGridStyle.CaptionSummaryRowBackground).Color);
                pdfGridStyle.TextBrush = ExportingHelper.ConvertToPdfColor(dataGridStyle.CaptionSummaryRowTextColor);
            }

            else if (cellType == ExportCellType.RecordCell)
            {
                pdfGridStyle.BackgroundBrush = ExportingHelper.ConvertToPdfColor(((SolidColorBrush)dataGridStyle.RowBackground).Color);
                pdfGridStyle.TextBrush = ExportingHelper.ConvertToPdfColor(dataGridStyle.RowTextColor);
            }

            else if (cellType == ExportCellType.IndentCell)
            {
                pdfGridStyle.BackgroundBrush = ExportingHelper.ConvertToPdfColor(((SolidColorBrush)dataGridStyle.CaptionSummaryRowBackground).Color);
            }

            else if (cellType == ExportCellType.GroupSummaryCell)
            {
                pdfGridStyle.BackgroundBrush = ExportingHelper.ConvertToPdfColor(((SolidColorBrush)dataGridStyle.GroupSummaryRowBackground).Color);
                pdfGridStyle.TextBrush = ExportingHelper.ConvertToPdfColor(dataGridStyle.GroupSummaryRowTextColor);
            }
            else if (cellType == ExportCellType.TopUnboundCell 
                || cellType == ExportCellType.FixedTopUnboundCell
                || cellType == ExportCellType.BottomUnboundCell
                || cellType == ExportCellType.FixedBottomUnboundCell)
            {
                pdfGridStyle.BackgroundBrush = ExportingHelper.ConvertToPdfColor(((SolidColorBrush)dataGridStyle.UnboundRowBackground).Color);
                pdfGridStyle.TextBrush = ExportingHelper.ConvertToPdfColor(dataGridStyle.UnboundRowTextColor);
            }
        }


        /// <summary>
        /// Maps the column's text alignment onto the PDF cell: Start to left, Center to centre, End
        /// to right, each vertically centred. Header cells follow HeaderTextAlignment, record and
        /// unbound cells CellTextAlignment, and table summary cells are always left aligned. Other
        /// cell types, or alignments outside those three, leave the cell's format unchanged.
        /// </summary>
        internal void SetColumnAlignment(
            DataGridColumn column,
            ExportCellType celltype,
            PdfGridCell cellarea)
        {
            if (celltype == ExportCellType.HeaderCell)
            {
                if (column.HeaderTextAlignment == TextAlignment.Center)
                {
                    cellarea.StringFormat = new PdfStringFormat(PdfTextAlignment.Center, PdfVerticalAlignment.Middle);
                }
                else if (column.HeaderTextAlignment == TextAlignment.End)
                {
                    cellarea.StringFormat = new PdfStringFormat(PdfTextAlignment.Right, PdfVerticalAlignment.Middle);
                }
                else if (column.HeaderTextAlignment == TextAlignment.Start)
                {
                    cellarea.StringFormat = new PdfStringFormat(PdfTextAlignment.Left, PdfVerticalAlignment.Middle);
                }
            }
            else if (celltype == ExportCellType.RecordCell
                || celltype == ExportCellType.TopUnboundCell
                || celltype == ExportCellType.FixedTopUnboundCell
                || celltype == ExportCellType.BottomUnboundCell
                || celltype == ExportCellType.FixedBottomUnboundCell)
            {
                if (column.CellTextAlignment == TextAlignment.Center)
                {
                    cellarea.StringFormat = new PdfStringFormat(PdfTextAlignment.Center, PdfVerticalAlignment.Middle);
                }
                else if (column.CellTextAlignment == TextAlignment.End)
                {
                    cellarea.StringFormat = new PdfStringFormat(PdfTextAlignment.Right, PdfVerticalAlignment.Middle);
                }
                else if (column.CellTextAlignment == TextAlignment.Start)
                {
                    cellarea.StringFormat = new PdfStringFormat(PdfTextAlignment.Left, PdfVerticalAlignment.Middle);
                }
            }
            else if (celltype == ExportCellType.TopTableSummaryCell
                || celltype == ExportCellType.BottomTableSummaryCell)
            {
                cellarea.StringFormat = new PdfStringFormat(PdfTextAlignment.Left, PdfVerticalAlignment.Middle);
            }
        }

        /// <summary>
        /// Stacked header cells are always left aligned and vertically centred, whatever the
        /// stacked column's settings.
        /// </summary>
        internal void SetColumnAlignmentForStackedHeader(
           DataGridStackedColumn column,
           ExportCellType celltype,
           PdfGridCell cellarea)
        {
            cellarea.StringFormat = new PdfStringFormat(PdfTextAlignment.Left, PdfVerticalAlignment.Middle);
        }

        /// <summary>
        /// Maps a row position to its cell type; any position other than FixedTop, Top or
        /// FixedBottom is treated as Bottom.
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
            else // DataGridUnboundRowPosition.Bottom
            {
                return ExportCellType.BottomUnboundCell;
            }
        }

        /// <summary>
        /// This method is used to export unbound rows to Pdf.
        /// </summary>
        /// <param name="dataGrid">Data grid control.</param>
        /// <param name="pdfGrid">PdfGrid object.</param>
        /// <param name="exportOption">The PDF exporting options.</param>
        /// <param name="position">The position of the unbound row.</param>
        /// <param name="belowSummary">Whether the unbound rows below the table summary are exported.</param>
        /// <param name="unBoundRows">The unbound rows to export instead of the grid's rows.</param>
        protected void ExportUnboundRowsToPdf(
            SfDataGrid dataGrid,
            PdfGrid pdfGrid,
            DataGridPdfExportingOption exportOption,
            DataGridUnboundRowPosition position,
            bool belowSummary,
            ObservableCollection<DataGridUnboundRow>? unBoundRows = null)
        {
            // The caller's unBoundRows, when given, replace the rows picked from the grid for this
            // position, though the helper is still called first.
            IEnumerable<DataGridUnboundRow> unboundRows = ExportingHelper.GetUnboundRows(dataGrid, position, belowSummary);

            unboundRows = unBoundRows ?? unboundRows;
            ExportCellType cellType = this.GetUnboundCellType(position);

            // UnboundRowStyle is created once, but unlike record styles the grid colours are
            // reapplied on every call when CanApplyGridStyle is set, overwriting caller colours.
            if (exportOption.UnboundRowStyle == null)
            {
                exportOption.UnboundRowStyle = new PdfGridCellStyle();
                exportOption.UnboundRowStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
            }
            if (exportOption.CanApplyGridStyle)
            {
                this.ApplyGridStyle(dataGrid.DefaultStyle, exportOption.UnboundRowStyle, cellType, null);
            }

            // Outer borders: Horizontal and Both draw top and bottom only, any other type hides
            // every edge; ExportUnboundRowToPdf may change these for Vertical and Both.
            if (exportOption.GridLineType == GridLineType.Horizontal || exportOption.GridLineType == GridLineType.Both)
            {
                exportOption.UnboundRowStyle.Borders.Top = DataGridPdfExportingController.visibleborder;
                exportOption.UnboundRowStyle.Borders.Bottom = DataGridPdfExportingController.visibleborder;
                exportOption.UnboundRowStyle.Borders.Left = DataGridPdfExportingController.invisibleBorder;
                exportOption.UnboundRowStyle.Borders.Right = DataGridPdfExportingController.invisibleBorder;
            }
            else
            {
                exportOption.UnboundRowStyle.Borders.All = DataGridPdfExportingController.invisibleBorder;
            }

            foreach (DataGridUnboundRow unboundRow in unboundRows)
            {
                // Each unbound row becomes one PDF row, in enumeration order, with the usual
                // height rules.
                var unboundRowEntry = pdfGrid.Rows.Add();
                this.SetRowHeight(unboundRowEntry, exportOption, dataGrid.RowHeight);
                this.ExportUnboundRowToPdf(dataGrid, unboundRowEntry, exportOption, unboundRow, cellType, exportOption.UnboundRowStyle);
            }
        }

        /// <summary>
        /// Exports unbound row to pdf.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        /// <param name="pdfRow">The pdf row.</param>
        /// <param name="exportOption">The export option.</param>
        /// <param name="gridUnboundRow">The grid unbound row.</param>
        /// <param name="cellType">The cell type.</param>
        /// <param name="cellStyle">The cell style.</param>
        protected virtual void ExportUnboundRowToPdf(
            SfDataGrid dataGrid,
            PdfGridRow pdfRow,
            DataGridPdfExportingOption exportOption,
            DataGridUnboundRow gridUnboundRow,
            ExportCellType cellType,
            PdfGridCellStyle? cellStyle)
        {
            // Writes one unbound row, starting after one indent cell per group description when
            // groups are exported in Multiple mode; those indent cells are left as they are. Each
            // column then gets a fresh style clone, its alignment and the value queried from the
            // grid.
            int gridCellindex = 0;
            int indent = 0;
            var exportingColumns = exportOption.Columns;
            // One indent is reserved for each group level when groups are exported in multiple mode.
            if (exportOption.CanExportGroups && dataGrid.GroupingMode == GroupingMode.Multiple)
            {
                indent = dataGrid.View.GroupDescriptions.Count;
            }

            gridCellindex = indent;
            //// Trigger Row exporting event, if there is any changes in pdf row.
            if (this.RowExporting != null)
            {
                DataGridRowPdfExportingEventArgs eventArgs = new DataGridRowPdfExportingEventArgs(pdfRow, this.PdfGrid, ExportRowType.UnboundRow, exportOption.UnboundRowStyle.Clone() as PdfGridCellStyle);
                this.RowExporting(dataGrid, eventArgs);
            }

            foreach (var column in exportOption.Columns)
            {
                var pdfGridCell = pdfRow.Cells[gridCellindex];
                // For Vertical and Both the shared cellStyle itself is changed, so the clone taken
                // below when no RowExporting handler is attached carries those borders, and every
                // later unbound row keeps them.
                if (exportOption.GridLineType != GridLineType.Vertical && exportOption.GridLineType != GridLineType.Both)
                {
                    pdfGridCell.Style.Borders = cellStyle.Borders;
                }
                else if (exportOption.GridLineType == GridLineType.Vertical)
                {
                    cellStyle.Borders.Top = DataGridPdfExportingController.invisibleBorder;
                    cellStyle.Borders.Bottom = DataGridPdfExportingController.invisibleBorder;
                    cellStyle.Borders.Left = DataGridPdfExportingController.visibleborder;
                    cellStyle.Borders.Right = DataGridPdfExportingController.visibleborder;
                    pdfGridCell.Style.Borders = cellStyle.Borders;
                }
                else
                {
                    cellStyle.Borders.All = DataGridPdfExportingController.visibleborder;
                    pdfGridCell.Style.Borders = cellStyle.Borders;
                }

                // With a RowExporting handler attached the cell style is cloned from the row's
                // Style, which handlers may have replaced; otherwise from UnboundRowStyle.
                PdfGridCellStyle pdfCellStyle = this.RowExporting == null ? exportOption.UnboundRowStyle.Clone() as PdfGridCellStyle : pdfRow.Style.Clone() as PdfGridCellStyle;
                pdfGridCell.Style = pdfCellStyle;

                this.SetColumnAlignment(column, cellType, pdfGridCell);
                this.ExportUnboundRowCellToPdf(dataGrid, pdfGridCell, exportOption, gridUnboundRow, column);
                gridCellindex++;
            }
        }


        /// <summary>
        /// This method is used to export cell value for unbound record. 
        /// </summary>
        /// <param name="grid">SfDataGrid</param>
        /// <param name="pdfGridCell">Pdf Grid Cell.</param>
        /// <param name="excelExportingOptions">The PDF exporting options.</param>
        /// <param name="gridUnboundRow">The grid unbound row.</param>
        /// <param name="gridColumn">DataGridColumn object.</param>
        protected void ExportUnboundRowCellToPdf(
            SfDataGrid grid,
            PdfGridCell pdfGridCell,
            DataGridPdfExportingOption excelExportingOptions,
            DataGridUnboundRow gridUnboundRow,
            DataGridColumn gridColumn)
        {
            DataGridUnboundRowEventArgs? dataGridUnboundRowEventArgs = null;
            EventHandler<DataGridCellPdfExportingEventArgs>? cellExporting = this.CellExporting;

            // Grid indices are converted to the grid's scrolling row and column coordinates, so
            // the query carries the same positions the grid itself uses.
            var columnIndex = GridIndexResolver.ResolveToScrollColumnIndex(grid, grid.Columns.IndexOf(gridColumn));

            var rowIndex = GridIndexResolver.ResolveUnboundRowToRowIndex(grid, gridUnboundRow);
            // The value comes from the grid's unbound row query with the QueryData action; a null
            // result or null value exports as an empty string.
            dataGridUnboundRowEventArgs = grid.RaiseQueryUnboundRow(gridUnboundRow, DataGridUnboundActions.QueryData, null, gridColumn, gridColumn.CellType, new RowColumnIndex(rowIndex, columnIndex));

            var value = dataGridUnboundRowEventArgs?.Value;
            var displayText = value != null ? value.ToString() : string.Empty;

            if (cellExporting is not null)
            {
                DataGridCellPdfExportingEventArgs eventArgs = new DataGridCellPdfExportingEventArgs(pdfGridCell, this.GetUnboundCellType(gridUnboundRow.Position), displayText, gridColumn.MappingName);
                cellExporting.Invoke(grid, eventArgs);

                if (!eventArgs.Handled && eventArgs.CellValue != null)
                {
                    displayText = eventArgs.CellValue.ToString();
                }

                // A Handled cell keeps whatever the handler put in it, and the queried text is not
                // written.
                if (eventArgs.Handled)
                {
                    return;
                }
            }

            pdfGridCell.Value = displayText != null ? displayText.ToString() : string.Empty;
        }

        /// <summary>
        /// Export the DataGrid row to pdf row.
        /// </summary>
        /// <param name="dataGrid">The SfDataGrid control.</param>
        /// <param name="record">The row data.</param>
        /// <param name="pdfRow">The pdf row.</param>
        /// <param name="exportOption">The export option.</param>
        /// <param name="group">The group</param>
        /// <param name="pagedRecord">The paged record.</param>
        protected void ExportDataGridRecordToPdf(SfDataGrid dataGrid, RecordEntry record, PdfGridRow pdfRow, DataGridPdfExportingOption exportOption, Group group, object? pagedRecord = null)
        {
            // Record rows in Multiple grouping are indented by the group's full Level, one more
            // than their caption. For example, records of a level 2 group merge cells 0 and 1 and
            // start their data at cell 2. indent stays 0, so ungrouped rows start at cell 0.
            int gridCellindex = 0;
            int indent = 0;

            if (group != null && dataGrid.GroupingMode == GroupingMode.Multiple)
            {
                gridCellindex = indent + group.Level;
            }
            else
            {
                gridCellindex = indent;
            }

            if (gridCellindex != 0)
            {
                pdfRow.Cells[0].Style = exportOption.IndentCellStyle;
                pdfRow.Cells[0].ColumnSpan = gridCellindex;
            }

            // RowExporting gets the RecordEntry, the raw paged item when there is one, and a clone
            // of RecordStyle to edit.
            if (this.RowExporting != null)
            {
                DataGridRowPdfExportingEventArgs eventArgs = new DataGridRowPdfExportingEventArgs(record, pdfRow, this.PdfGrid, ExportRowType.RecordRow, exportOption.RecordStyle.Clone() as PdfGridCellStyle, pagedRecord);
                this.RowExporting(dataGrid, eventArgs);
            }

            foreach (var column in exportOption.Columns)
            {
                var cell = pdfRow.Cells[gridCellindex];
                // With a handler attached each cell copies the row's current Style, so row-level
                // edits reach every cell; otherwise each cell gets its own clone of RecordStyle.
                PdfGridCellStyle pdfCellStyle = this.RowExporting == null ? exportOption.RecordStyle.Clone() as PdfGridCellStyle : pdfRow.Style.Clone() as PdfGridCellStyle;
                cell.Style = pdfCellStyle;
                this.SetColumnAlignment(column, ExportCellType.RecordCell, cell);
                this.ExportCellValue(dataGrid, record, column, cell, exportOption, pagedRecord);
                gridCellindex++;
            }
        }

        /// <summary>
        /// Writes one record cell, choosing the path by the column's exact runtime type, so a
        /// subclass of a listed column type takes the general text path. Row data comes from the
        /// RecordEntry when there is one, else from the raw paged item; with neither the cell stays
        /// empty.
        /// </summary>
        protected void ExportCellValue(SfDataGrid dataGrid, RecordEntry record, DataGridColumn column, PdfGridCell pdfCell, DataGridPdfExportingOption exportOption, object? pagedRecord = null)
        {
            var rowData = record != null ? record.Data : pagedRecord;
            if (rowData is null)
            {
                return;
            }

            if (column.GetType().Equals(typeof(DataGridCheckBoxColumn)))
            {
                var check = false;
                var checkObject = SfDataGridHelpers.GetCellValue(dataGrid, rowData, column.MappingName);
                if (checkObject != null)
                {
                    // Any value whose text lower-cases to "true" counts as checked, so true and
                    // "True" both give true; null and everything else give false.
                    check = checkObject.ToString().ToLower().Equals("true");
                }

                if (CellExporting != null)
                {
                    DataGridCellPdfExportingEventArgs eventargs = new DataGridCellPdfExportingEventArgs(record, pdfCell, ExportCellType.RecordCell, check!, column.MappingName, null);
                    CellExporting.Invoke(dataGrid, eventargs);
                    if (eventargs.Handled)
                    {
                        return;
                    }

                    // The handler's CellValue is unboxed to bool, so a handler that leaves any
                    // other type or null there makes this throw.
                    check = (bool)eventargs.CellValue;
                }

                // With switch columns exported as form fields the text gets a "CheckBoxField,"
                // prefix; otherwise it is plain True or False.
                if (exportOption.CanExportSwitchColumnAsFormFields)
                    pdfCell.Value = "CheckBoxField," + check.ToString();
                else
                    pdfCell.Value = check.ToString();
            }
            else if (column.GetType().Equals(typeof(DataGridImageColumn)))
            {
                var cellvalue = SfDataGridHelpers.GetCellValue(dataGrid, rowData, column.MappingName);
                StreamImageSource? sourceType = cellvalue as StreamImageSource;
                if (cellvalue != null)
                {
                    if (CellExporting != null)
                    {
                        DataGridCellPdfExportingEventArgs eventargs = new DataGridCellPdfExportingEventArgs(record, pdfCell, ExportCellType.RecordCell, cellvalue, column.MappingName, pagedRecord);
                        CellExporting.Invoke(dataGrid, eventargs);
                        if (!eventargs.Handled && eventargs.CellValue != null)
                        {
                            Assembly? assembly = null;
                            assembly = rowData.GetType().GetTypeInfo().Assembly;
                            // Embedded images are read from the assembly that defines the row data
                            // type, so the resource has to live there.
                            Stream? imageStream = assembly.GetManifestResourceStream(ExportingHelper.GetImagePath(sourceType));
                            if (imageStream != null)
                            {
                                var imageValue = PdfImage.FromStream(imageStream);
                                pdfCell.Style.BackgroundImage = imageValue;
                                imageStream.Flush();
                            }
                        }
                    }
                    else
                    {
                        var assembly = rowData.GetType().GetTypeInfo().Assembly;

                        // Values whose text contains "File" are loaded through
                        // SfDataGridHelpers.GetImageStream and used only if its task is already
                        // complete; the stream is then read from a static ExportingStream field by
                        // reflection. Other sources are read as embedded resources.
                        if (cellvalue.ToString()!.Contains("File"))
                        {
                            var value = SfDataGridHelpers.GetImageStream(dataGrid, cellvalue as ImageSource);
                            if (value != null && value.IsCompleted)
                            {
                                var stream = typeof(SfDataGridHelpers).GetRuntimeFields().FirstOrDefault(field => field.Name.Equals("ExportingStream"))?.GetValue(null) as Stream;
                                if (stream != null)
                                {
                                    var img = PdfImage.FromStream(stream);
                                    pdfCell.Style.BackgroundImage = img;
                                }

                                stream = null;
                            }
                        }
                        else
                        {
                            Stream? imageStream = assembly.GetManifestResourceStream(ExportingHelper.GetImagePath(sourceType));
                            if (imageStream != null)
                            {
                                var imagevalue = PdfImage.FromStream(imageStream);
                                pdfCell.Style.BackgroundImage = imagevalue;
                                imageStream.Flush();
                            }

                            imageStream = null;
                        }
                    }
                }

                sourceType = null;
                cellvalue = null;
                // The static ExportingStream field is cleared after every image cell so the next
                // image cell cannot pick up this cell's stream.
                typeof(SfDataGridHelpers).GetRuntimeFields().FirstOrDefault(field => field.Name.Equals("ExportingStream"))?.SetValue(null, null);
            }
            else if (column.GetType().Equals(typeof(DataGridTemplateColumn)))
            {
                var cellValue = SfDataGridHelpers.GetCellValue(dataGrid, rowData, column.MappingName);
                if (CellExporting != null)
                {
                    DataGridCellPdfExportingEventArgs eventargs = new DataGridCellPdfExportingEventArgs(record, pdfCell, ExportCellType.RecordCell, cellValue, column.MappingName, pagedRecord);
                    CellExporting.Invoke(dataGrid, eventargs);
                    if (!eventargs.Handled && eventargs.CellValue != null)
                    {
                        // Template cells receive the raw value object rather than its text.
                        pdfCell.Value = eventargs.CellValue;
                    }
                }
                else if (cellValue != null)
                {
                    pdfCell.Value = cellValue;
                }
            }
            else if (column.GetType().Equals(typeof(DataGridUnboundColumn)))
            {
                // Unbound columns have no value read here; only a CellExporting handler can put
                // content in them.
                this.CalculatePdfCellValue(dataGrid, record, column, pdfCell, true, pagedRecord);
            }
            else
            {
                this.CalculatePdfCellValue(dataGrid, record, column, pdfCell, false, pagedRecord);
            }

            rowData = null;
        }

        /// <summary>
        /// This method is used to export table summaries to pdf.
        /// </summary>
        /// <param name="dataGrid">The SfDataGrid control.</param>
        /// <param name="pdfGrid">The pdf grid.</param>
        /// <param name="view">The collection view.</param>
        /// <param name="exportOption">The export option.</param>
        protected void ExportTableSummariesToPdf(
            SfDataGrid dataGrid,
            PdfGrid pdfGrid,
            Syncfusion.Maui.Data.ICollectionViewAdv view,
            DataGridPdfExportingOption exportOption)
        {
            // Exports the table summary rows for the position in
            // exportOption.TableSummaryPosition. With CanApplyGridStyle the style for that
            // position is created once with a bold 10 point Helvetica font and the grid's colours.
            // Both styles then get outer borders from the grid line type, and each matching
            // summary row definition is paired with its entry in the view's table summaries and
            // written as one PDF row.
            IList<SummaryRecordEntry> summaries = new List<SummaryRecordEntry>();

            if (exportOption.CanApplyGridStyle)
            {
                if (exportOption.TableSummaryPosition == SummaryRowPosition.Top)
                {
                    if (exportOption.TopTableSummaryStyle == null)
                    {
                        exportOption.TopTableSummaryStyle = new PdfGridCellStyle();
                        exportOption.TopTableSummaryStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 10, PdfFontStyle.Bold);
                        this.ApplyGridStyle(dataGrid.DefaultStyle, exportOption.TopTableSummaryStyle, ExportCellType.TopTableSummaryCell);
                    }

                }
                else
                {
                    if (exportOption.BottomTableSummaryStyle == null)
                    {
                        exportOption.BottomTableSummaryStyle = new PdfGridCellStyle();
                        exportOption.BottomTableSummaryStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 10, PdfFontStyle.Bold);
                        this.ApplyGridStyle(dataGrid.DefaultStyle, exportOption.BottomTableSummaryStyle, ExportCellType.BottomTableSummaryCell);
                    }
                }
            }
            else
            {
                if (exportOption.TopTableSummaryStyle == null)
                {
                    exportOption.TopTableSummaryStyle = new PdfGridCellStyle();
                    exportOption.TopTableSummaryStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
                }
                else if (exportOption.BottomTableSummaryStyle == null)
                {
                    exportOption.BottomTableSummaryStyle = new PdfGridCellStyle();
                    exportOption.BottomTableSummaryStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
                }

            }

            ExportCellType? cellType;
            PdfGridCellStyle? cellStyle;
            var topSummaryStyle = exportOption.TopTableSummaryStyle;
            var bottomSummaryStyle = exportOption.BottomTableSummaryStyle;

            //// Outer borders
            if (exportOption.GridLineType == GridLineType.Horizontal || exportOption.GridLineType == GridLineType.Both)
            {
                if (topSummaryStyle != null)
                {
                    topSummaryStyle.Borders.Top = DataGridPdfExportingController.visibleborder;
                    topSummaryStyle.Borders.Bottom = DataGridPdfExportingController.visibleborder;
                    topSummaryStyle.Borders.Left = DataGridPdfExportingController.invisibleBorder;
                    topSummaryStyle.Borders.Right = DataGridPdfExportingController.invisibleBorder;
                }

                if (bottomSummaryStyle != null)
                {
                    bottomSummaryStyle.Borders.Top = DataGridPdfExportingController.visibleborder;
                    bottomSummaryStyle.Borders.Bottom = DataGridPdfExportingController.visibleborder;
                    bottomSummaryStyle.Borders.Left = DataGridPdfExportingController.invisibleBorder;
                    bottomSummaryStyle.Borders.Right = DataGridPdfExportingController.invisibleBorder;
                }
            }
            else
            {
                if (topSummaryStyle != null)
                {
                    topSummaryStyle.Borders.All = DataGridPdfExportingController.invisibleBorder;
                }

                if (bottomSummaryStyle != null)
                {
                    bottomSummaryStyle.Borders.All = DataGridPdfExportingController.invisibleBorder;
                }
            }


            // Rows are filtered by the position set by the caller, skipping null entries, and keep
            // their order in TableSummaryRows.
            var summaryRows = exportOption.TableSummaryPosition == SummaryRowPosition.Top ? dataGrid.TableSummaryRows.Where(row => row != null && row.Position == SummaryRowPosition.Top) : dataGrid.TableSummaryRows.Where(row => row != null && row.Position == SummaryRowPosition.Bottom);
            cellType = exportOption.TableSummaryPosition == SummaryRowPosition.Top ? ExportCellType.TopTableSummaryCell : ExportCellType.BottomTableSummaryCell;
            cellStyle = exportOption.TableSummaryPosition == SummaryRowPosition.Top ? topSummaryStyle : bottomSummaryStyle;

            // Each definition is matched to the first view entry whose SummaryRow is that
            // definition.
            summaryRows.ForEach(summaryRow => summaries.Add(view.Records.TableSummaries.FirstOrDefault(record => record.SummaryRow == summaryRow)));

            foreach (var summaryRecordEntry in summaries)
            {
                this.ExportTableSummaryRowToPdf(dataGrid, pdfGrid, view, exportOption, (ExportCellType)cellType, cellStyle, summaryRecordEntry);
            }

            summaryRows = null;
            summaries = null;
            cellStyle = null;
        }

        /// <summary>
        /// This method is used to export table summary row. 
        /// </summary>
        /// <param name="dataGrid">DataGrid Object.</param>
        /// <param name="pdfGrid">Pdf Grid.</param>
        /// <param name="view">Collection view.</param>
        /// <param name="exportOption">Excel exporting options.</param>
        /// <param name="cellType">Cell Type.</param>
        /// <param name="cellStyle">Cell Style.</param>
        /// <param name="summaryRecordEntry">Summary row entry.</param>
        protected void ExportTableSummaryRowToPdf(
            SfDataGrid? dataGrid,
            PdfGrid pdfGrid,
            Syncfusion.Maui.Data.ICollectionViewAdv? view,
            DataGridPdfExportingOption exportOption,
            ExportCellType cellType,
            PdfGridCellStyle? cellStyle,
            SummaryRecordEntry? summaryRecordEntry)
        {
            // Adds one table summary row. Handlers learn from the definition's Position whether it
            // is a top or bottom row. When groups are exported the row starts after an indent span
            // taken from the grid's start column index. Every exported column gets a cloned style;
            // column mode outlines the row page by page and writes values under their columns,
            // while row mode merges everything after the indent into one cell holding the row's
            // whole text.
            string summaryDisplayText;
            PdfGridCell? pdfGridCell = null;
            PdfGridCellStyle? summaryRowStyle = null;
            var pdfRow = pdfGrid.Rows.Add();
            
            pdfRow.Style = cellStyle;
            this.SetRowHeight(pdfRow, exportOption, dataGrid.RowHeight);

            //// Triggers the RowExporting event to let users modify the row.
            if (this.RowExporting != null)
            {
                DataGridRowPdfExportingEventArgs eventArgs = new DataGridRowPdfExportingEventArgs(pdfRow, pdfGrid, ((summaryRecordEntry.SummaryRow as DataGridTableSummaryRow).Position == SummaryRowPosition.Top ? ExportRowType.TopTableSummaryRow : ExportRowType.BottomTableSummaryRow), cellStyle);
                this.RowExporting.Invoke(dataGrid, eventArgs);
            }

            int indent = exportOption.CanExportGroups ? GridIndexResolver.ResolveToStartColumnIndex(dataGrid) : 0;
            // columnsCount is the number of columns on the first page, used to place the outer
            // left and right edges on every page.
            var columnsCount = exportOption.CanFitAllColumnsInOnePage ? this.PdfGrid!.Columns.Count : this.GetNumberOfColumnsInEachPage(exportOption)["Page0"];
            if (indent != 0)
            {
                pdfRow.Cells[0].Style = exportOption.IndentCellStyle;
                pdfRow.Cells[0].ColumnSpan = indent;
            }
            var exportedColumnsCount = 0; var i = indent;
            //// Displays all the columns without showing summary text in a particular column.
            foreach (var column in exportOption.Columns)
            {
                var cell = pdfRow.Cells[i];
                if (exportOption.TableSummaryPosition == SummaryRowPosition.Top)
                {
                    summaryRowStyle = this.RowExporting == null ? exportOption.TopTableSummaryStyle.Clone() as PdfGridCellStyle : pdfRow.Style.Clone() as PdfGridCellStyle;
                    cell.Style = summaryRowStyle;
                    if (!summaryRecordEntry.SummaryRow.ShowSummaryInRow)
                    {
                        // Subtracting the indent gives DrawSummaryCellsBorder a zero-based data
                        // column index.
                        this.DrawSummaryCellsBorder(i - indent, columnsCount, exportOption, ref cell, ref exportedColumnsCount);
                    }
                    else
                    {
                        // In row mode the first cell after the indent spans the rest; setting it
                        // on every pass through the loop gives the same result.
                        pdfRow.Cells[indent].ColumnSpan = this.PdfGrid!.Columns.Count - indent;
                    }

                    this.SetColumnAlignment(column, ExportCellType.TopTableSummaryCell, cell);
                }
                else
                {
                    summaryRowStyle = this.RowExporting == null ? exportOption.BottomTableSummaryStyle.Clone() as PdfGridCellStyle : pdfRow.Style.Clone() as PdfGridCellStyle;
                    cell.Style = summaryRowStyle;

                    if (!summaryRecordEntry.SummaryRow.ShowSummaryInRow)
                    {
                        this.DrawSummaryCellsBorder(i - indent, columnsCount, exportOption, ref cell, ref exportedColumnsCount);
                    }
                    else
                    {
                        pdfRow.Cells[indent].ColumnSpan = this.PdfGrid!.Columns.Count - indent;
                    }

                    this.SetColumnAlignment(column, ExportCellType.BottomTableSummaryCell, cell);
                }

                i++;
            }

            if (!summaryRecordEntry.SummaryRow.ShowSummaryInRow)
            {
                foreach (var summaryColumn in summaryRecordEntry.SummaryRow.SummaryColumns)
                {
                    var cellIndex = ExportingHelper.ResolveSummaryColumnIndex(dataGrid, summaryColumn.MappingName, exportOption.ExcludedColumns);
                    if (cellIndex < 0)
                    {
                        continue;
                    }

                    //// Retrieve the TableSummary captionValue from DataGrid 
                    summaryDisplayText = SummaryCreator.GetSummaryDisplayText(summaryRecordEntry, summaryColumn.MappingName, view);

                    // The value's cell is offset by the same indent as the row, so it lands under
                    // its column.
                    pdfGridCell = pdfRow.Cells[cellIndex + indent];

                    this.ExportSummaryCellToPdf(dataGrid, pdfGridCell, cellType, summaryDisplayText, summaryColumn.MappingName);
                }
            }
            else
            {
                // Row mode writes the whole row's summary text into the spanning cell with an
                // empty column name.
                summaryDisplayText = SummaryCreator.GetSummaryDisplayTextForRow(summaryRecordEntry, view, null);
                pdfGridCell = pdfRow.Cells[indent];
                if (exportOption.GridLineType != GridLineType.Vertical && exportOption.GridLineType != GridLineType.Both)
                {
                    pdfGridCell.Style.Borders = cellStyle.Borders;
                }
                else if (exportOption.GridLineType == GridLineType.Vertical)
                {
                    pdfGridCell.Style.Borders = new PdfBorders() { Right = DataGridPdfExportingController.visibleborder, Left = DataGridPdfExportingController.visibleborder, Bottom = DataGridPdfExportingController.invisibleBorder, Top = DataGridPdfExportingController.invisibleBorder };
                }
                else
                {
                    pdfGridCell.Style.Borders = new PdfBorders() { All = DataGridPdfExportingController.visibleborder };
                }

                this.ExportSummaryCellToPdf(dataGrid, pdfGridCell, cellType, summaryDisplayText, string.Empty);
            }

            summaryDisplayText = null;
            pdfGridCell = null;
            summaryRowStyle = null;
        }

        /// <summary>
        /// Outlines a summary row page by page: cells at a page's left edge get a left edge, cells
        /// at its right edge a right edge, and inner cells only top and bottom lines for Horizontal
        /// and Both. rightBorderIndex holds the next page's right-edge index and moves each time a
        /// right edge is drawn. For example, with 3 columns per page and 6 columns, cells 0 and 3
        /// get left edges, 2 and 5 right edges, and 1 and 4 no side edges.
        /// </summary>
        private void DrawSummaryCellsBorder(int cellIndex, int columnCountInAPage, DataGridPdfExportingOption exportOption, ref PdfGridCell pdfCell, ref int rightBorderIndex)
        {
            if (exportOption.GridLineType != GridLineType.None)
            {
                // A left edge goes on the first cell and on the cell just after the previous
                // page's right edge, found as rightBorderIndex - (columnCountInAPage - 1).
                if (cellIndex == 0 || cellIndex == rightBorderIndex - (columnCountInAPage - 1))
                {
                    var border = new PdfBorders();
                    /// Left Border
                    if (exportOption.GridLineType == GridLineType.Horizontal)
                    {
                        border.Left = DataGridPdfExportingController.invisibleBorder;
                        border.Right = DataGridPdfExportingController.invisibleBorder;
                    }
                    else
                    {
                        border.Left = DataGridPdfExportingController.visibleborder;
                        border.Right = DataGridPdfExportingController.invisibleBorder;
                    }

                    ///  Top Border
                    if (exportOption.GridLineType == GridLineType.Vertical)
                    {
                        border.Top = DataGridPdfExportingController.invisibleBorder;
                        border.Bottom = DataGridPdfExportingController.invisibleBorder;
                    }
                    else
                    {
                        border.Top = DataGridPdfExportingController.visibleborder;
                        border.Bottom = DataGridPdfExportingController.visibleborder;
                    }

                    pdfCell.Style.Borders = border;
                }
                else if (cellIndex == this.PdfGrid!.Columns.Count - 1 || cellIndex == columnCountInAPage - 1 || cellIndex == rightBorderIndex)
                {
                    // Drawing a right edge moves the marker one page width on, so the next page's
                    // right edge is found from here.
                    rightBorderIndex = cellIndex + columnCountInAPage;
                    var border = new PdfBorders();
                    /// Left Border
                    if (exportOption.GridLineType == GridLineType.Horizontal)
                    {
                        border.Left = DataGridPdfExportingController.invisibleBorder;
                        border.Right = DataGridPdfExportingController.invisibleBorder;
                    }
                    else
                    {
                        border.Left = DataGridPdfExportingController.invisibleBorder;
                        border.Right = DataGridPdfExportingController.visibleborder;
                    }

                    ///  Top Border
                    if (exportOption.GridLineType == GridLineType.Vertical)
                    {
                        border.Top = DataGridPdfExportingController.invisibleBorder;
                        border.Bottom = DataGridPdfExportingController.invisibleBorder;
                    }
                    else
                    {
                        border.Top = DataGridPdfExportingController.visibleborder;
                        border.Bottom = DataGridPdfExportingController.visibleborder;
                    }

                    pdfCell.Style.Borders = border;
                }
                else
                {
                    if (exportOption.GridLineType == GridLineType.Horizontal || exportOption.GridLineType == GridLineType.Both)
                    {
                        pdfCell.Style.Borders = new PdfBorders() { Left = DataGridPdfExportingController.invisibleBorder, Right = DataGridPdfExportingController.invisibleBorder, Top = DataGridPdfExportingController.visibleborder, Bottom = DataGridPdfExportingController.visibleborder };
                    }
                    else
                    {
                        pdfCell.Style.Borders = new PdfBorders() { All = DataGridPdfExportingController.invisibleBorder };
                    }
                }
            }
            else
            {
                // With no grid lines every summary cell is fully borderless.
                pdfCell.Style.Borders = new PdfBorders() { All = DataGridPdfExportingController.invisibleBorder };
            }
        }

        /// <summary>
        /// Exports the summary cell value to pdf cell.
        /// </summary>
        /// <param name="dataGrid">The SfDataGrid control.</param>
        /// <param name="pdfGridCell">The pdf grid cell.</param>
        /// <param name="exportCellType">The export cell type.</param>
        /// <param name="summaryDisplayText">The summary display text.</param>
        /// <param name="columnName">The column name.</param>
        protected void ExportSummaryCellToPdf(
            SfDataGrid dataGrid,
            PdfGridCell pdfGridCell,
            ExportCellType exportCellType,
            string summaryDisplayText,
            string columnName)
        {
            // The handler's CellValue replaces the text even when it is null, which writes an
            // empty string; a Handled cell is left as the handler set it.
            object? value = summaryDisplayText;

            // Triggers the (DataGridPdfCellExportingEventArgs)"CellExporting" event to allow you to modify
            // the GridPdfCell value and its style.
            if (this.CellExporting != null)
            {
                DataGridCellPdfExportingEventArgs eventArgs = new DataGridCellPdfExportingEventArgs(pdfGridCell, exportCellType, summaryDisplayText!, columnName);
                this.CellExporting.Invoke(dataGrid, eventArgs);
                value = eventArgs.CellValue;
                if (eventArgs.Handled)
                {
                    return;
                }
            }

            // Assigns the value based on the DataGrid's summary display text.
            pdfGridCell.Value = value != null ? value.ToString() : string.Empty;
        }

        /// <summary>
        /// Writes the column's formatted value from the row data for bound columns, or nothing for
        /// unbound ones unless a handler supplies it. With a handler attached its non-null value is
        /// written unless Handled; a null value leaves the cell empty.
        /// </summary>
        private void CalculatePdfCellValue(SfDataGrid dataGrid, RecordEntry record, DataGridColumn column, PdfGridCell pdfcell, bool isUnbound = false, object? pagedRecord = null)
        {
            object? recordValue = null;
            var rowData = record != null ? record.Data : pagedRecord;
            if (rowData is null)
            {
                return;
            }

            if (!isUnbound)
            {
                recordValue = column.GetFormattedValue(SfDataGridHelpers.GetCellValue(dataGrid, rowData, column.MappingName));
            }

            if (this.CellExporting != null)
            {
                DataGridCellPdfExportingEventArgs eventArgs = new DataGridCellPdfExportingEventArgs(record, pdfcell, ExportCellType.RecordCell, recordValue, column.MappingName, pagedRecord);
                this.CellExporting.Invoke(dataGrid, eventArgs);
                if (!eventArgs.Handled && eventArgs.CellValue != null)
                {
                    pdfcell.Value = eventArgs.CellValue.ToString();
                }
            }
            else if (recordValue != null)
            {
                pdfcell.Value = recordValue.ToString();
            }
            else
            {
                recordValue = null;
            }

            rowData = null;
        }

        /// <summary>
        /// Groups are exported only when group export is on, the view has groups, and the view is
        /// not paged with every page being exported; the paged all-pages case falls back to flat
        /// records.
        /// </summary>
        private bool CanExportGroup(Syncfusion.Maui.Data.ICollectionViewAdv collectionView, DataGridPdfExportingOption exportOption)
        {
            return exportOption.CanExportGroups && collectionView.Groups != null && (!(collectionView is PagedCollectionView) || !exportOption.CanExportAllPages);
        }

        /// <summary>
        /// Shared pens for all borders: a thin dark grey line for visible edges and a transparent
        /// zero-width pen for hidden ones. They are static and assigned by reference, so every
        /// style in every export points at these same two pen objects.
        /// </summary>
        private static PdfPen visibleborder = new PdfPen(PdfBrushes.DarkGray, 0.2f);
        private static PdfPen invisibleBorder = new PdfPen(PdfBrushes.Transparent, 0);
    }
}
