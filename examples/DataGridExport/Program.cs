// Example: fills a data grid with a few grades, grouped by module and with an average at the bottom,
// and writes it to an Excel workbook and a PDF document. Usage: dotnet run [output folder]
using System.Collections.ObjectModel;
using Syncfusion.Maui.Data;
using Syncfusion.Maui.DataGrid;
using MauiHost.Platform;
using Microsoft.Maui.Dispatching;
using Syncfusion.Maui.DataGrid.Exporting;

// MAUI controls post work to a dispatcher, which a platform installs; here the host's main thread stands in.
DispatcherProvider.SetCurrent(new UiDispatcher(new UiThread()));

var grades = new ObservableCollection<SubjectGrade>
{
    new("M1", "Álgebra", 78),
    new("M1", "Física I", 64),
    new("M2", "Cálculo I", 91),
    new("M2", "Programación", 85),
    new("M3", "Inglés técnico", 70),
};

var grid = new SfDataGrid { AutoGenerateColumnsMode = AutoGenerateColumnsMode.None, GroupCaptionTextFormat = "Módulo {Key}: {ItemsCount} materias" };
grid.Columns.Add(new DataGridTextColumn { MappingName = nameof(SubjectGrade.Module), HeaderText = "Módulo", Width = 70 });
grid.Columns.Add(new DataGridTextColumn { MappingName = nameof(SubjectGrade.Subject), HeaderText = "Materia", Width = 220 });
grid.Columns.Add(new DataGridTextColumn { MappingName = nameof(SubjectGrade.Grade), HeaderText = "Nota", Width = 70 });
grid.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = nameof(SubjectGrade.Module) });
var average = new DataGridTableSummaryRow { Title = "Promedio general: {Nota}", ShowSummaryInRow = true, Position = SummaryRowPosition.Bottom };
average.SummaryColumns.Add(new DataGridSummaryColumn { Name = "Nota", MappingName = nameof(SubjectGrade.Grade), Format = "{Average:0.00}", SummaryType = SummaryType.DoubleAggregate });
grid.TableSummaryRows.Add(average);
grid.ItemsSource = grades;

string folder = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
Directory.CreateDirectory(folder);

string excelPath = Path.Combine(folder, "grades.xlsx");
using (var engine = new DataGridExcelExportingController().ExportToExcel(grid))
using (var file = File.Create(excelPath))
{
    engine.Excel.Workbooks[0].SaveAs(file);
}

string pdfPath = Path.Combine(folder, "grades.pdf");
var document = new DataGridPdfExportingController().ExportToPdf(grid);
using (var file = File.Create(pdfPath))
{
    document.Save(file);
}

document.Close(true);
Console.WriteLine($"Wrote {excelPath} ({new FileInfo(excelPath).Length} bytes)");
Console.WriteLine($"Wrote {pdfPath} ({new FileInfo(pdfPath).Length} bytes)");

internal record SubjectGrade(string Module, string Subject, int Grade);
