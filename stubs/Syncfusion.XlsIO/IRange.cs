// Stand-in for the vendor's IRange, IStyle, IFont, IBorders and IBorder (Syncfusion.XlsIO): only the members this repository calls, over a ClosedXML range.
using System;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;
using Color = Syncfusion.Drawing.Color;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// A block of cells. Values written to a merged block go to its top-left cell; values read
    /// come from the top-left cell.
    /// </summary>
    public interface IRange
    {
        /// <summary>Cell at [row, column] of the sheet.</summary>
        IRange this[int row, int column] { get; }

        /// <summary>Block of the sheet; reversed bounds are swapped.</summary>
        IRange this[int firstRow, int firstColumn, int lastRow, int lastColumn] { get; }

        /// <summary>Text that becomes a number when it reads as one.</summary>
        string Value { get; set; }

        string? Text { get; set; }

        double Number { get; set; }

        bool Boolean { get; set; }

        DateTime DateTime { get; set; }

        string NumberFormat { get; set; }

        /// <summary>Whether the top-left cell belongs to a merged block.</summary>
        bool IsMerged { get; }

        /// <summary>The merged block that holds the top-left cell, or null.</summary>
        IRange? MergeArea { get; }

        /// <summary>Number of the first column.</summary>
        int Column { get; }

        /// <summary>Height of the first row in points.</summary>
        double RowHeight { get; }

        ExcelVAlign VerticalAlignment { get; set; }

        ExcelHAlign HorizontalAlignment { get; set; }

        IStyle CellStyle { get; }

        IBorders Borders { get; }

        void Merge();

        void Merge(bool clearCells);

        /// <summary>Outlines the rows of the block, collapsed or expanded.</summary>
        void Group(ExcelGroupBy groupBy, bool collapsed);

        /// <summary>Draws the lines between the cells of the block.</summary>
        void BorderInside(ExcelLineStyle lineStyle, Color color);
    }

    public interface IStyle
    {
        /// <summary>Fill colour.</summary>
        Color Color { get; set; }

        IFont Font { get; }

        void BeginUpdate();

        void EndUpdate();
    }

    public interface IFont
    {
        Color RGBColor { get; set; }

        bool Bold { get; set; }

        bool Italic { get; set; }

        ExcelUnderline Underline { get; set; }

        double Size { get; set; }

        string? FontName { get; set; }
    }

    /// <summary>The four edges of every cell of a block.</summary>
    public interface IBorders
    {
        ExcelLineStyle LineStyle { get; set; }

        Color ColorRGB { get; set; }

        IBorder this[ExcelBordersIndex index] { get; }
    }

    public interface IBorder
    {
        ExcelLineStyle LineStyle { get; set; }
    }

    internal sealed class Range : IRange, IStyle, IFont, IBorders
    {
        internal Range(IXLRange cells)
        {
            Cells = cells;
        }

        internal IXLRange Cells { get; }

        private IXLCell First => Cells.FirstCell();

        private IXLStyle Style => Cells.Style;

        public IRange this[int row, int column] => new Range(Cells.Worksheet.Cell(row, column).AsRange());

        public IRange this[int firstRow, int firstColumn, int lastRow, int lastColumn] =>
            new Range(Cells.Worksheet.Range(Math.Min(firstRow, lastRow), Math.Min(firstColumn, lastColumn), Math.Max(firstRow, lastRow), Math.Max(firstColumn, lastColumn)));

        public string Value
        {
            get => First.Value.ToString(CultureInfo.CurrentCulture);
            set => Write(double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out double number) ? number : value);
        }

        public string? Text
        {
            get => First.GetFormattedString();
            set => Write(value ?? string.Empty);
        }

        public double Number
        {
            get => First.GetDouble();
            set => Write(value);
        }

        public bool Boolean
        {
            get => First.GetBoolean();
            set => Write(value);
        }

        public DateTime DateTime
        {
            get => First.GetDateTime();
            set => Write(value);
        }

        public string NumberFormat
        {
            get => Style.NumberFormat.Format;
            set => Style.NumberFormat.Format = value;
        }

        public bool IsMerged => First.IsMerged();

        public IRange? MergeArea
        {
            get
            {
                var merged = Cells.Worksheet.MergedRanges.FirstOrDefault(range => range.Contains(First));
                return merged == null ? null : new Range(merged);
            }
        }

        public int Column => Cells.RangeAddress.FirstAddress.ColumnNumber;

        public double RowHeight => Cells.Worksheet.Row(Cells.RangeAddress.FirstAddress.RowNumber).Height;

        public ExcelVAlign VerticalAlignment
        {
            // In this stub the getter returns VAlignCenter whatever the cell style holds, and the
            // setter ignores its argument and always centres vertically; Syncfusion keeps and
            // returns the alignment that was set.
            get => ExcelVAlign.VAlignCenter;
            set => Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
        }

        public ExcelHAlign HorizontalAlignment
        {
            get => Style.Alignment.Horizontal switch
            {
                XLAlignmentHorizontalValues.Center => ExcelHAlign.HAlignCenter,
                XLAlignmentHorizontalValues.Right => ExcelHAlign.HAlignRight,
                _ => ExcelHAlign.HAlignLeft,
            };
            set => Style.Alignment.Horizontal = value switch
            {
                ExcelHAlign.HAlignCenter => XLAlignmentHorizontalValues.Center,
                ExcelHAlign.HAlignRight => XLAlignmentHorizontalValues.Right,
                _ => XLAlignmentHorizontalValues.Left,
            };
        }

        public IStyle CellStyle => this;

        public IBorders Borders => this;

        Color IStyle.Color
        {
            get => ToColor(Style.Fill.BackgroundColor);
            set
            {
                if (value.A == 0)
                {
                    Style.Fill.PatternType = XLFillPatternValues.None;
                }
                else
                {
                    Style.Fill.BackgroundColor = ToXLColor(value);
                }
            }
        }

        IFont IStyle.Font => this;

        Color IFont.RGBColor
        {
            get => ToColor(Style.Font.FontColor);
            set => Style.Font.FontColor = ToXLColor(value);
        }

        bool IFont.Bold
        {
            get => Style.Font.Bold;
            set => Style.Font.Bold = value;
        }

        bool IFont.Italic
        {
            get => Style.Font.Italic;
            set => Style.Font.Italic = value;
        }

        ExcelUnderline IFont.Underline
        {
            get => Style.Font.Underline == XLFontUnderlineValues.None ? ExcelUnderline.None : ExcelUnderline.Single;
            set => Style.Font.Underline = value == ExcelUnderline.None ? XLFontUnderlineValues.None : XLFontUnderlineValues.Single;
        }

        double IFont.Size
        {
            get => Style.Font.FontSize;
            set => Style.Font.FontSize = value;
        }

        string? IFont.FontName
        {
            get => Style.Font.FontName;
            set
            {
                if (value != null)
                {
                    Style.Font.FontName = value;
                }
            }
        }

        ExcelLineStyle IBorders.LineStyle
        {
            get => Style.Border.LeftBorder == XLBorderStyleValues.None ? ExcelLineStyle.None : ExcelLineStyle.Thin;
            set
            {
                Style.Border.OutsideBorder = ToBorderStyle(value);
                Style.Border.InsideBorder = ToBorderStyle(value);
            }
        }

        Color IBorders.ColorRGB
        {
            get => ToColor(Style.Border.LeftBorderColor);
            set
            {
                Style.Border.OutsideBorderColor = ToXLColor(value);
                Style.Border.InsideBorderColor = ToXLColor(value);
            }
        }

        IBorder IBorders.this[ExcelBordersIndex index] => new Diagonal(this, index);

        /// <summary>
        /// Empty in this stub, so each style change takes effect at once; in Syncfusion,
        /// BeginUpdate and EndUpdate bracket a batch of style changes that are applied together at
        /// EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public void Merge()
        {
            if (Cells.Cells().Count() > 1)
            {
                Cells.Merge();
            }
        }

        /// <summary>
        /// This stub ignores clearCells, so the cells other than the top-left one are never cleared
        /// here; in Syncfusion, passing true clears them when the block is merged.
        /// </summary>
        public void Merge(bool clearCells)
        {
            Merge();
        }

        public void Group(ExcelGroupBy groupBy, bool collapsed)
        {
            var address = Cells.RangeAddress;
            var rows = Cells.Worksheet.Rows(address.FirstAddress.RowNumber, address.LastAddress.RowNumber);
            rows.Group();
            if (collapsed)
            {
                rows.Collapse();
            }
        }

        public void BorderInside(ExcelLineStyle lineStyle, Color color)
        {
            Style.Border.InsideBorder = ToBorderStyle(lineStyle);
            Style.Border.InsideBorderColor = ToXLColor(color);
        }

        private void Write(XLCellValue value)
        {
            if (IsMerged)
            {
                First.Value = value;
            }
            else
            {
                Cells.Value = value;
            }
        }

        private static XLBorderStyleValues ToBorderStyle(ExcelLineStyle lineStyle)
        {
            return lineStyle == ExcelLineStyle.Thin ? XLBorderStyleValues.Thin : XLBorderStyleValues.None;
        }

        private static XLColor ToXLColor(Color color)
        {
            return XLColor.FromArgb(color.A, color.R, color.G, color.B);
        }

        private static Color ToColor(XLColor color)
        {
            var argb = color.Color;
            return Color.FromArgb(argb.A, argb.R, argb.G, argb.B);
        }

        private sealed class Diagonal : IBorder
        {
            private readonly Range owner;
            private readonly ExcelBordersIndex index;

            internal Diagonal(Range owner, ExcelBordersIndex index)
            {
                this.owner = owner;
                this.index = index;
            }

            public ExcelLineStyle LineStyle
            {
                get => (index == ExcelBordersIndex.DiagonalDown ? owner.Style.Border.DiagonalDown : owner.Style.Border.DiagonalUp)
                    ? ExcelLineStyle.Thin : ExcelLineStyle.None;
                set
                {
                    if (index == ExcelBordersIndex.DiagonalDown)
                    {
                        owner.Style.Border.DiagonalDown = value != ExcelLineStyle.None;
                    }
                    else
                    {
                        owner.Style.Border.DiagonalUp = value != ExcelLineStyle.None;
                    }
                }
            }
        }
    }
}
