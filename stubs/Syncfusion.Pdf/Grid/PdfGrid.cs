// Stand-in for the vendor's Syncfusion.Pdf.Grid types (PdfGrid, its columns, rows, cells and styles): only the members this repository calls. The grid is a model; PdfRenderer lays it out when the document is saved.
using System;
using System.Collections.Generic;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Grid
{
    public class PdfGrid
    {
        public PdfGrid()
        {
            Columns = new PdfGridColumnCollection();
            Rows = new PdfGridRowCollection(Columns);
            Headers = new PdfGridHeaderCollection(Columns);
        }

        public PdfGridColumnCollection Columns { get; }

        public PdfGridRowCollection Rows { get; }

        public PdfGridHeaderCollection Headers { get; }

        public PdfGridStyle Style { get; } = new PdfGridStyle();

        /// <summary>Whether the header rows are repeated on every page the grid flows onto.</summary>
        public bool RepeatHeader { get; set; }

        /// <summary>Raised as the grid starts on a page.</summary>
        public event BeginPageLayoutEventHandler? BeginPageLayout;

        /// <summary>Raised before a body cell is drawn, with its place on the page.</summary>
        public event PdfGridBeginCellLayoutEventHandler? BeginCellLayout;

        /// <summary>Draws the grid on the page at the location (from the top-left of the page's client area).</summary>
        public void Draw(PdfPage page, PointF location, PdfGridLayoutFormat format)
        {
            page.Grids.Add((this, location));
        }

        internal void OnBeginPageLayout(PdfPage page)
        {
            BeginPageLayout?.Invoke(this, new BeginPageLayoutEventArgs(page));
        }

        internal void OnBeginCellLayout(PdfGridBeginCellLayoutEventArgs args)
        {
            BeginCellLayout?.Invoke(this, args);
        }
    }

    public class PdfGridColumn
    {
        internal PdfGridColumn()
        {
        }

        /// <summary>Width in points; 0 shares the free width of the page.</summary>
        public float Width { get; set; }
    }

    public class PdfGridColumnCollection
    {
        private readonly List<PdfGridColumn> columns = new List<PdfGridColumn>();

        public PdfGridColumn this[int index] => columns[index];

        public int Count => columns.Count;

        public void Add(int count)
        {
            for (int i = 0; i < count; i++)
            {
                columns.Add(new PdfGridColumn());
            }
        }
    }

    /// <summary>A row with one cell per column of its grid.</summary>
    public class PdfGridRow
    {
        internal PdfGridRow(int cellCount)
        {
            Cells = new PdfGridCellCollection(cellCount);
        }

        public PdfGridCellCollection Cells { get; }

        /// <summary>Style for the cells that set none of their own.</summary>
        public PdfGridCellStyle? Style { get; set; }

        /// <summary>Height in points; 0 fits the content.</summary>
        public float Height { get; set; }

        /// <summary>Height the row took in the last layout, by first column of the page slice.</summary>
        internal Dictionary<int, float> LaidOutHeights { get; } = new Dictionary<int, float>();
    }

    public class PdfGridRowCollection
    {
        private readonly PdfGridColumnCollection columns;
        private readonly List<PdfGridRow> rows = new List<PdfGridRow>();

        internal PdfGridRowCollection(PdfGridColumnCollection columns)
        {
            this.columns = columns;
        }

        public PdfGridRow this[int index] => rows[index];

        public int Count => rows.Count;

        public PdfGridRow Add()
        {
            var row = new PdfGridRow(columns.Count);
            rows.Add(row);
            return row;
        }
    }

    public class PdfGridHeaderCollection
    {
        private readonly PdfGridColumnCollection columns;
        private readonly List<PdfGridRow> rows = new List<PdfGridRow>();

        internal PdfGridHeaderCollection(PdfGridColumnCollection columns)
        {
            this.columns = columns;
        }

        public PdfGridRow this[int index] => rows[index];

        public int Count => rows.Count;

        public void Add(int count)
        {
            for (int i = 0; i < count; i++)
            {
                rows.Add(new PdfGridRow(columns.Count));
            }
        }
    }

    public class PdfGridCellCollection
    {
        private readonly PdfGridCell[] cells;

        internal PdfGridCellCollection(int count)
        {
            cells = new PdfGridCell[count];
            for (int i = 0; i < count; i++)
            {
                cells[i] = new PdfGridCell();
            }
        }

        public PdfGridCell this[int index] => cells[index];
    }

    public class PdfGridCell
    {
        internal PdfGridCell()
        {
        }

        public object? Value { get; set; }

        public PdfGridCellStyle Style { get; set; } = new PdfGridCellStyle();

        public PdfStringFormat StringFormat { get; set; } = new PdfStringFormat();

        /// <summary>Number of columns the cell covers; the cells it covers are not drawn.</summary>
        public int ColumnSpan { get; set; } = 1;

        /// <summary>Number of rows the cell covers; the cells it covers are not drawn.</summary>
        public int RowSpan { get; set; } = 1;
    }

    public class PdfGridStyle
    {
        /// <summary>Whether columns wider than the page go on to further pages instead of being narrowed to fit.</summary>
        public bool AllowHorizontalOverflow { get; set; }

        public PdfHorizontalOverflowType HorizontalOverflowType { get; set; }

        public PdfPaddings CellPadding { get; set; } = new PdfPaddings(2, 2, 2, 2);
    }

    public enum PdfHorizontalOverflowType
    {
        NextPage,
    }

    /// <summary>
    /// How a cell is drawn. Unset brushes and font come from the row's style; borders set on
    /// neither are thin black lines.
    /// </summary>
    public class PdfGridCellStyle
    {
        private PdfBorders? borders;

        public PdfBorders Borders
        {
            get => borders ??= new PdfBorders();
            set => borders = value;
        }

        public PdfBrush? BackgroundBrush { get; set; }

        public PdfBrush? TextBrush { get; set; }

        public PdfFont? Font { get; set; }

        public PdfImage? BackgroundImage { get; set; }

        internal PdfBorders? BordersIfSet => borders;

        public object Clone()
        {
            var copy = (PdfGridCellStyle)MemberwiseClone();
            if (borders != null)
            {
                copy.borders = new PdfBorders { Left = borders.Left, Right = borders.Right, Top = borders.Top, Bottom = borders.Bottom };
            }

            return copy;
        }
    }

    public class PdfBorders
    {
        public PdfPen Left { get; set; } = DefaultPen();

        public PdfPen Right { get; set; } = DefaultPen();

        public PdfPen Top { get; set; } = DefaultPen();

        public PdfPen Bottom { get; set; } = DefaultPen();

        /// <summary>Sets the same pen on the four sides.</summary>
        public PdfPen All
        {
            set
            {
                Left = value;
                Right = value;
                Top = value;
                Bottom = value;
            }
        }

        private static PdfPen DefaultPen()
        {
            return new PdfPen(new PdfSolidBrush(new PdfColor(0, 0, 0)), 0.5f);
        }
    }

    public class PdfPaddings
    {
        public PdfPaddings(float left, float right, float top, float bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public float Left { get; }

        public float Right { get; }

        public float Top { get; }

        public float Bottom { get; }
    }

    public class PdfGridLayoutFormat
    {
        public PdfLayoutType Layout { get; set; }

        public PdfLayoutBreakType Break { get; set; }
    }

    public class PdfGridBeginCellLayoutEventArgs : EventArgs
    {
        internal PdfGridBeginCellLayoutEventArgs(int rowIndex, int cellIndex, string value, RectangleF bounds)
        {
            RowIndex = rowIndex;
            CellIndex = cellIndex;
            Value = value;
            Bounds = bounds;
        }

        /// <summary>Index of the cell's row in <see cref="PdfGrid.Rows"/>.</summary>
        public int RowIndex { get; }

        public int CellIndex { get; }

        /// <summary>The cell's text; empty when it has none.</summary>
        public string Value { get; }

        /// <summary>Where the cell is drawn, from the top-left corner of the page.</summary>
        public RectangleF Bounds { get; }
    }

    public delegate void PdfGridBeginCellLayoutEventHandler(object sender, PdfGridBeginCellLayoutEventArgs args);
}
