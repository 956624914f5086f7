// Stand-in for the vendor's ExcelEngine, IApplication, IWorkbooks, IWorkbook and IWorksheets (Syncfusion.XlsIO): only the members this repository calls; ClosedXML holds and writes the workbook.
using System;
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    /// <summary>Entry point: owns the application object and the workbooks it creates.</summary>
    public class ExcelEngine : IDisposable
    {
        private readonly ExcelApplication application = new ExcelApplication();

        public IApplication Excel => application;

        public void Dispose()
        {
            application.Books.ForEach(book => book.Book.Dispose());
            application.Books.Clear();
        }
    }

    public interface IApplication
    {
        ExcelVersion DefaultVersion { get; set; }

        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        IWorkbook this[int index] { get; }

        /// <summary>Creates a workbook with the given number of empty worksheets.</summary>
        IWorkbook Create(int worksheetCount);
    }

    public interface IWorkbook
    {
        ExcelVersion Version { get; set; }

        IWorksheets Worksheets { get; }

        /// <summary>Writes the workbook to the stream as .xlsx.</summary>
        void SaveAs(Stream stream);
    }

    public interface IWorksheets
    {
        IWorksheet this[int index] { get; }
    }

    internal sealed class ExcelApplication : IApplication, IWorkbooks
    {
        internal List<Workbook> Books { get; } = new List<Workbook>();

        public ExcelVersion DefaultVersion { get; set; } = ExcelVersion.Excel2013;

        public IWorkbooks Workbooks => this;

        public IWorkbook this[int index] => Books[index];

        public IWorkbook Create(int worksheetCount)
        {
            var book = new Workbook(new XLWorkbook(), DefaultVersion);
            for (int i = 1; i <= worksheetCount; i++)
            {
                book.Sheets.Add(new Worksheet(book.Book.AddWorksheet("Sheet" + i)));
            }

            Books.Add(book);
            return book;
        }
    }

    internal sealed class Workbook : IWorkbook, IWorksheets
    {
        internal Workbook(XLWorkbook book, ExcelVersion version)
        {
            Book = book;
            Version = version;
        }

        internal XLWorkbook Book { get; }

        internal List<Worksheet> Sheets { get; } = new List<Worksheet>();

        public ExcelVersion Version { get; set; }

        public IWorksheets Worksheets => this;

        public IWorksheet this[int index] => Sheets[index];

        public void SaveAs(Stream stream)
        {
            Book.SaveAs(stream);
        }
    }
}
