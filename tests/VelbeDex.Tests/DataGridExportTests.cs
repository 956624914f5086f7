/*
 * Builds a three-record grade grid with Syncfusion's data grid and checks what its Excel and PDF
 * exporters write. GradesGrid makes the grid. ExportToSheet saves the exported workbook into
 * memory and reopens it with ClosedXML, so cells read back one-based. ExportToPdf saves the
 * document as bytes; PdfText scans those bytes for drawn strings, and iTextSharp reads them for
 * form fields. Each test builds its own grid, so options and added columns don't carry over.
 */
using System.Collections.ObjectModel;
using System.Text;
using System.Text.RegularExpressions;
using ClosedXML.Excel;
using iTextSharp.text.pdf;
using MauiHost.Platform;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Syncfusion.Maui.Data;
using Syncfusion.Maui.DataGrid;
using Syncfusion.Maui.DataGrid.Exporting;
using Xunit;

namespace VelbeDex.Tests
{
    /// <summary>002's exports of a grid to .xlsx and .pdf, and the grid itself as the app uses it.</summary>
    public class DataGridExportTests
    {
        /// <summary>
        /// Bound record type. Each column's MappingName in GradesGrid must equal one of these
        /// property names for the exporters to find its value.
        /// </summary>
        public class SubjectGrade
        {
            public string Module { get; set; }

            public string Subject { get; set; }

            public int Grade { get; set; }

            public bool Passed { get; set; }
        }

        /// <summary>
        /// Runs once, before the class's first test. The null check keeps a dispatcher the thread
        /// already has instead of replacing it.
        /// </summary>
        static DataGridExportTests()
        {
            // The grid posts its Loaded event to a dispatcher; a platform installs one, a bare test run has none.
            if (Dispatcher.GetForCurrentThread() == null)
            {
                DispatcherProvider.SetCurrent(new UiDispatcher(new UiThread()));
            }
        }

        /// <summary>
        /// Returns a new collection on each call. The grades add up to 78 + 45 + 64 = 187, which
        /// the tests divide by 3. Two records are in M1 and one is in M2, which gives the captions'
        /// counts.
        /// </summary>
        private static ObservableCollection<SubjectGrade> Grades() => new ObservableCollection<SubjectGrade>
        {
            new SubjectGrade { Module = "M1", Subject = "Álgebra", Grade = 78, Passed = true },
            new SubjectGrade { Module = "M2", Subject = "Cálculo", Grade = 45, Passed = false },
            new SubjectGrade { Module = "M1", Subject = "Física", Grade = 64, Passed = true },
        };

        /// <summary>Module, Subject and Grade columns; grouped by module when asked; a bottom row with the average grade.</summary>
        private static SfDataGrid GradesGrid(bool grouped)
        {
            // With AutoGenerateColumnsMode None, only the columns added below exist, so Passed has
            // no column unless a test adds one. The caption fills {Key} and {ItemsCount}, for
            // example 'Módulo M1: 2'.
            var grid = new SfDataGrid { AutoGenerateColumnsMode = AutoGenerateColumnsMode.None, GroupCaptionTextFormat = "Módulo {Key}: {ItemsCount}" };
            grid.Columns.Add(new DataGridTextColumn { MappingName = "Module", HeaderText = "Módulo", Width = 60 });
            grid.Columns.Add(new DataGridTextColumn { MappingName = "Subject", HeaderText = "Materia", Width = 200 });
            grid.Columns.Add(new DataGridTextColumn { MappingName = "Grade", HeaderText = "Nota", Width = 60 });
            if (grouped)
            {
                // The exports list M1 then M2, each caption followed by its records, although the
                // source lists M1, M2, M1.
                grid.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "Module" });
            }

            // {Nota} in the title refers to the summary column below by its Name. The tests find
            // the whole formatted title in a single cell.
            var average = new DataGridTableSummaryRow { Title = "Promedio: {Nota}", ShowSummaryInRow = true, Position = SummaryRowPosition.Bottom };
            // Averages the grades: 187 / 3 = 62.333…, formatted with 0.00 as 62.33 using the
            // current culture's decimal separator.
            average.SummaryColumns.Add(new DataGridSummaryColumn { Name = "Nota", MappingName = "Grade", Format = "{Average:0.00}", SummaryType = SummaryType.DoubleAggregate });
            grid.TableSummaryRows.Add(average);
            grid.ItemsSource = Grades();
            return grid;
        }

        private static IXLWorksheet ExportToSheet(SfDataGrid grid, DataGridExcelExportingOption option)
        {
            using var engine = new DataGridExcelExportingController().ExportToExcel(grid, option);
            var stream = new MemoryStream();
            engine.Excel.Workbooks[0].SaveAs(stream);
            // SaveAs leaves the position at the end, and ClosedXML must read from the start.
            stream.Position = 0;
            return new XLWorkbook(stream).Worksheet(1);
        }

        private static byte[] ExportToPdf(SfDataGrid grid, DataGridPdfExportingOption option)
        {
            var document = new DataGridPdfExportingController().ExportToPdf(grid, option);
            using var stream = new MemoryStream();
            document.Save(stream);
            // The document is saved before Close(true) releases it. ToArray copies the bytes out
            // before the stream is disposed.
            document.Close(true);
            return stream.ToArray();
        }

        /// <summary>The strings shown on the document's pages, one a line.</summary>
        private static string PdfText(byte[] pdf)
        {
            // Scans each page's raw content stream for literal strings drawn with Tj. Text drawn
            // by other operators, or written as hex strings, is not returned.
            var reader = new PdfReader(pdf);
            var text = new StringBuilder();
            for (int page = 1; page <= reader.NumberOfPages; page++)
            {
                // Latin1 maps each byte to exactly one char, so no byte is dropped or merged
                // before the regex runs.
                string content = Encoding.Latin1.GetString(reader.GetPageContent(page));
                // Matches a parenthesised string whose characters are each an escaped pair or
                // anything other than backslash and ')', followed by Tj. For example, '(Nota) Tj'
                // yields Nota.
                foreach (Match shown in Regex.Matches(content, @"\(((?:\\.|[^\\)])*)\)\s*Tj"))
                {
                    // Turns escapes such as \) back into plain characters.
                    text.AppendLine(Regex.Unescape(shown.Groups[1].Value));
                }
            }

            return text.ToString();
        }

        [Fact]
        public void ExcelExportWritesHeaderGroupCaptionsRecordsAndSummary()
        {
            var sheet = ExportToSheet(GradesGrid(grouped: true), new DataGridExcelExportingOption());

            Assert.Equal(new[] { "Módulo", "Materia", "Nota" }, Enumerable.Range(1, 3).Select(column => sheet.Cell(1, column).GetString()));
            Assert.Equal("Módulo M1: 2", sheet.Cell(2, 1).GetString());
            Assert.True(sheet.Range(2, 1, 2, 3).IsMerged());
            Assert.Equal(new[] { "Álgebra", "Física" }, new[] { sheet.Cell(3, 2).GetString(), sheet.Cell(4, 2).GetString() });
            Assert.Equal("Módulo M2: 1", sheet.Cell(5, 1).GetString());
            Assert.Equal("Cálculo", sheet.Cell(6, 2).GetString());
            // Row 7 holds the summary, after the header, two captions and three records.
            Assert.Equal("Promedio: " + (187 / 3.0).ToString("0.00"), sheet.Cell(7, 1).GetString());
            Assert.Equal(7, sheet.LastRowUsed().RowNumber());
        }

        [Fact]
        public void PdfExportDrawsTheGridRows()
        {
            string text = PdfText(ExportToPdf(GradesGrid(grouped: true), new DataGridPdfExportingOption()));

            var lines = text.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            // Each record row draws its module, subject and grade, so M1 and M2 appear in the
            // records as well as in the captions.
            Assert.Equal(new[] { "Módulo", "Materia", "Nota", "Módulo M1: 2", "M1", "Álgebra", "78", "M1", "Física", "64", "Módulo M2: 1", "M2", "Cálculo", "45", "Promedio: " + (187 / 3.0).ToString("0.00") }, lines);
        }

        [Fact]
        public void PdfExportTurnsCheckBoxColumnIntoReadOnlyFormFields()
        {
            var grid = GradesGrid(grouped: false);
            // Added after GradesGrid's three columns, so this becomes column index 3.
            grid.Columns.Add(new DataGridCheckBoxColumn { MappingName = "Passed", HeaderText = "Aprobada" });

            byte[] pdf = ExportToPdf(grid, new DataGridPdfExportingOption());

            var fields = new PdfReader(pdf).AcroFields;
            // The field names end in the row index and then the column index: records 0, 1 and 2
            // in column 3. Their values Yes, Off, Yes follow Passed true, false, true.
            Assert.Equal(new[] { "Yes", "Off", "Yes" }, new[] { "CheckBoxField03", "CheckBoxField13", "CheckBoxField23" }.Select(fields.GetField));
            // The check boxes are form fields, so none of their names appears among the drawn
            // strings.
            Assert.DoesNotContain("CheckBoxField", PdfText(pdf));
        }

        [Fact]
        public void ExcludedColumnsAreLeftOutOfBothExports()
        {
            var grid = GradesGrid(grouped: false);

            // ExcludedColumns takes the MappingName, not the header text.
            var sheet = ExportToSheet(grid, new DataGridExcelExportingOption { ExcludedColumns = { "Module" } });
            string text = PdfText(ExportToPdf(grid, new DataGridPdfExportingOption { ExcludedColumns = { "Module" } }));

            // The remaining headers shift left, which leaves column 3 empty.
            Assert.Equal(new[] { "Materia", "Nota", "" }, Enumerable.Range(1, 3).Select(column => sheet.Cell(1, column).GetString()));
            Assert.Equal("Álgebra", sheet.Cell(2, 1).GetString());
            Assert.DoesNotContain("Módulo", text);
            Assert.DoesNotContain("M1", text);
            Assert.Contains("Álgebra", text);
        }

        [Fact]
        public void ExportModeValueWritesNumbersAndTextModeWritesText()
        {
            var grid = GradesGrid(grouped: false);

            // Cell(2, 3) is the first record's Nota, 78, below the header row.
            var asText = ExportToSheet(grid, new DataGridExcelExportingOption { ExportMode = ExportMode.Text }).Cell(2, 3);
            var asValue = ExportToSheet(grid, new DataGridExcelExportingOption { ExportMode = ExportMode.Value }).Cell(2, 3);

            Assert.Equal(XLDataType.Text, asText.DataType);
            Assert.Equal("78", asText.GetString());
            Assert.Equal(XLDataType.Number, asValue.DataType);
            Assert.Equal(78, asValue.GetDouble());
        }

        [Fact]
        public void StartRowAndColumnMoveTheExportedCells()
        {
            // The assertions place the header at row 3, column 2, so both indexes count from 1.
            var sheet = ExportToSheet(GradesGrid(grouped: false), new DataGridExcelExportingOption { StartRowIndex = 3, StartColumnIndex = 2 });

            Assert.True(sheet.Cell(1, 1).IsEmpty() && sheet.Cell(3, 1).IsEmpty());
            Assert.Equal("Módulo", sheet.Cell(3, 2).GetString());
            Assert.Equal("Nota", sheet.Cell(3, 4).GetString());
            Assert.Equal("Álgebra", sheet.Cell(4, 3).GetString());
        }
    }
}
