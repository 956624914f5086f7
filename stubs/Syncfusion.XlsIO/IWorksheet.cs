// Stand-in for the vendor's IWorksheet and its page setup, auto filter, check box and picture collections (Syncfusion.XlsIO): only the members this repository calls, over a ClosedXML worksheet.
using System.IO;
using ClosedXML.Excel;
using Syncfusion.XlsIO.Interfaces;

namespace Syncfusion.XlsIO
{
    /// <summary>A worksheet. Rows and columns are numbered from 1.</summary>
    public interface IWorksheet
    {
        IPageSetup PageSetup { get; }

        /// <summary>The sheet's cells; index it as [row, column] or [firstRow, firstColumn, lastRow, lastColumn].</summary>
        IRange Range { get; }

        /// <summary>The same cells as <see cref="Range"/>.</summary>
        IRange MigrantRange { get; }

        IRange this[int row, int column] { get; }

        IRange this[int firstRow, int firstColumn, int lastRow, int lastColumn] { get; }

        IAutoFilters AutoFilters { get; }

        ICheckBoxes CheckBoxes { get; }

        IPictures Pictures { get; }

        void SetColumnWidthInPixels(int column, int pixels);

        void SetColumnWidthInPixels(int firstColumn, int count, int pixels);

        void SetRowHeightInPixels(int row, double pixels);

        void SetRowHeightInPixels(int firstRow, int count, double pixels);

        /// <summary>Sets the height of a row in points.</summary>
        void SetRowHeight(int row, double points);
    }

    public interface IPageSetup
    {
        /// <summary>Whether an outline's summary column is to the right of its detail columns.</summary>
        bool IsSummaryColumnRight { get; set; }

        /// <summary>Whether an outline's summary row is below its detail rows.</summary>
        bool IsSummaryRowBelow { get; set; }
    }

    public interface IAutoFilters
    {
        /// <summary>Setting a range puts an auto filter on it.</summary>
        IRange? FilterRange { get; set; }
    }

    public interface ICheckBoxes
    {
        ICheckBoxShape AddCheckBox(int row, int column, int height, int width);
    }

    public interface IPictures
    {
        /// <summary>Places the image with its top-left corner on the cell, sized in pixels.</summary>
        void AddPicture(int row, int column, Stream image, int width, int height);
    }

    internal sealed class Worksheet : IWorksheet, IPageSetup, IAutoFilters, ICheckBoxes, IPictures
    {
        // Column width in characters of the default font for one pixel, and points per pixel.
        private const double PixelsPerCharacter = 7.0;
        private const double PointsPerPixel = 0.75;

        private IRange? filterRange;

        internal Worksheet(IXLWorksheet sheet)
        {
            Sheet = sheet;
        }

        internal IXLWorksheet Sheet { get; }

        public IPageSetup PageSetup => this;

        public IRange Range => new Range(Sheet.FirstCell().AsRange());

        public IRange MigrantRange => Range;

        public IRange this[int row, int column] => Range[row, column];

        public IRange this[int firstRow, int firstColumn, int lastRow, int lastColumn] => Range[firstRow, firstColumn, lastRow, lastColumn];

        public IAutoFilters AutoFilters => this;

        public ICheckBoxes CheckBoxes => this;

        public IPictures Pictures => this;

        public bool IsSummaryColumnRight
        {
            get => Sheet.Outline.SummaryHLocation == XLOutlineSummaryHLocation.Right;
            set => Sheet.Outline.SummaryHLocation = value ? XLOutlineSummaryHLocation.Right : XLOutlineSummaryHLocation.Left;
        }

        public bool IsSummaryRowBelow
        {
            get => Sheet.Outline.SummaryVLocation == XLOutlineSummaryVLocation.Bottom;
            set => Sheet.Outline.SummaryVLocation = value ? XLOutlineSummaryVLocation.Bottom : XLOutlineSummaryVLocation.Top;
        }

        public IRange? FilterRange
        {
            get => filterRange;
            set
            {
                filterRange = value;
                (value as Range)?.Cells.SetAutoFilter();
            }
        }

        public ICheckBoxShape AddCheckBox(int row, int column, int height, int width)
        {
            return new CheckBoxShape();
        }

        public void AddPicture(int row, int column, Stream image, int width, int height)
        {
            Sheet.AddPicture(image).MoveTo(Sheet.Cell(row, column)).WithSize(width, height);
        }

        public void SetColumnWidthInPixels(int column, int pixels)
        {
            Sheet.Column(column).Width = pixels / PixelsPerCharacter;
        }

        public void SetColumnWidthInPixels(int firstColumn, int count, int pixels)
        {
            for (int column = firstColumn; column < firstColumn + count; column++)
            {
                SetColumnWidthInPixels(column, pixels);
            }
        }

        public void SetRowHeightInPixels(int row, double pixels)
        {
            SetRowHeight(row, pixels * PointsPerPixel);
        }

        public void SetRowHeightInPixels(int firstRow, int count, double pixels)
        {
            for (int row = firstRow; row < firstRow + count; row++)
            {
                SetRowHeightInPixels(row, pixels);
            }
        }

        public void SetRowHeight(int row, double points)
        {
            Sheet.Row(row).Height = points;
        }

        private sealed class CheckBoxShape : ICheckBoxShape
        {
            private ExcelCheckState checkState;
            private IRange? linkedCell;

            public ExcelCheckState CheckState
            {
                get => checkState;
                set
                {
                    checkState = value;
                    WriteLinkedCell();
                }
            }

            public IRange? LinkedCell
            {
                get => linkedCell;
                set
                {
                    linkedCell = value;
                    WriteLinkedCell();
                }
            }

            private void WriteLinkedCell()
            {
                if (linkedCell != null)
                {
                    linkedCell.Boolean = checkState == ExcelCheckState.Checked;
                }
            }
        }
    }
}
