// Part of the stand-in for the vendor's Syncfusion.Pdf (no vendor type): lays out the document's pages and grids with iTextSharp when the document is saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Interactive;
using ITextFont = iTextSharp.text.Font;
using ITextRectangle = iTextSharp.text.Rectangle;
using PdfFont = Syncfusion.Pdf.Graphics.PdfFont;
using PdfImage = Syncfusion.Pdf.Graphics.PdfImage;

namespace Syncfusion.Pdf
{
    internal static class PdfRenderer
    {
        internal const float PageWidth = 595f;
        internal const float PageHeight = 842f;
        internal const float Margin = 40f;

        // Least width of a column whose width is left to the page when columns overflow.
        private const float MinimumSharedWidth = 50f;

        /// <summary>
        /// Writes the document. A layout pass raises the grids' BeginPageLayout and
        /// BeginCellLayout events and notes each row's height; the writing pass keeps those
        /// heights, so every page and cell is where the handlers saw it, and places the form
        /// fields added by then.
        /// </summary>
        internal static void Render(PdfDocument pdf, Stream output, bool layoutPass)
        {
            var document = new Document(PageSize.A4, Margin, Margin, Margin, Margin);
            var writer = PdfWriter.GetInstance(document, output);
            writer.CloseStream = false;
            var pageEvents = new PageEvents(pdf, layoutPass);
            writer.PageEvent = pageEvents;

            for (int index = 0; index < pdf.Pages.Count; index++)
            {
                PdfPage page = pdf.Pages[index];
                float left = page.Grids.Count > 0 ? page.Grids[0].Location.X : 0;
                document.SetMargins(Margin + left, Margin, Margin, Margin);
                if (index == 0)
                {
                    document.Open();
                }
                else
                {
                    document.NewPage();
                }

                writer.PageEmpty = false;
                page.Number = writer.PageNumber;
                pageEvents.Page = page;
                foreach (var (grid, location) in page.Grids)
                {
                    if (layoutPass)
                    {
                        grid.OnBeginPageLayout(page);
                    }

                    pageEvents.Grid = grid;
                    AddGrid(document, grid, location, PageWidth - 2 * Margin - left, layoutPass);
                    pageEvents.Grid = null;
                }
            }

            if (pdf.Pages.Count == 0)
            {
                document.Open();
                writer.PageEmpty = false;
            }

            document.Close();
        }

        private static void AddGrid(Document document, PdfGrid grid, PointF location, float clientWidth, bool layoutPass)
        {
            int columnCount = grid.Columns.Count;
            if (columnCount == 0)
            {
                return;
            }

            float[] widths = ColumnWidths(grid, clientWidth);
            List<(int Start, int End)> slices = ColumnSlices(widths, clientWidth, grid.Style.AllowHorizontalOverflow);
            for (int slice = 0; slice < slices.Count; slice++)
            {
                var (start, end) = slices[slice];
                if (slice > 0)
                {
                    document.NewPage();
                }

                var table = new PdfPTable(end - start)
                {
                    HorizontalAlignment = Element.ALIGN_LEFT,
                    HeaderRows = grid.RepeatHeader ? grid.Headers.Count : 0,
                    SpacingBefore = slice == 0 ? location.Y : 0,
                };
                table.SetTotalWidth(widths.Skip(start).Take(end - start).ToArray());
                table.LockedWidth = true;
                // Header rows are added with raiseCellLayout false, so header cells never raise
                // BeginCellLayout in this stub, unlike Syncfusion's grid, whose cell layout events
                // also cover header cells and mark them with IsHeaderRow.
                AddRows(table, grid, Enumerable.Range(0, grid.Headers.Count).Select(i => grid.Headers[i]).ToList(), start, end, false);
                AddRows(table, grid, Enumerable.Range(0, grid.Rows.Count).Select(i => grid.Rows[i]).ToList(), start, end, layoutPass);
                document.Add(table);
            }
        }

        /// <summary>Set widths are kept; columns without one share what the page leaves. Without overflow all are scaled to the page.</summary>
        private static float[] ColumnWidths(PdfGrid grid, float clientWidth)
        {
            var widths = Enumerable.Range(0, grid.Columns.Count).Select(i => grid.Columns[i].Width).ToArray();
            int sharedCount = widths.Count(width => width <= 0);
            float shared = sharedCount == 0 ? 0 : Math.Max((clientWidth - widths.Where(width => width > 0).Sum()) / sharedCount, MinimumSharedWidth);
            widths = widths.Select(width => width > 0 ? width : shared).ToArray();
            if (!grid.Style.AllowHorizontalOverflow)
            {
                float scale = clientWidth / widths.Sum();
                widths = widths.Select(width => width * scale).ToArray();
            }

            return widths;
        }

        /// <summary>Splits the columns into runs that fit the page width, each drawn on its own page.</summary>
        private static List<(int Start, int End)> ColumnSlices(float[] widths, float clientWidth, bool overflow)
        {
            var slices = new List<(int Start, int End)>();
            int start = 0;
            float used = 0;
            for (int column = 0; column < widths.Length; column++)
            {
                if (overflow && column > start && used + widths[column] > clientWidth)
                {
                    slices.Add((start, column));
                    start = column;
                    used = 0;
                }

                used += widths[column];
            }

            slices.Add((start, widths.Length));
            return slices;
        }

        /// <summary>Adds the rows' cells of columns start..end-1; cells covered by another cell's span are left out.</summary>
        private static void AddRows(PdfPTable table, PdfGrid grid, List<PdfGridRow> rows, int start, int end, bool raiseCellLayout)
        {
            int columnCount = grid.Columns.Count;
            var coveredUntilRow = new int[columnCount];
            for (int rowIndex = 0; rowIndex < rows.Count; rowIndex++)
            {
                PdfGridRow row = rows[rowIndex];
                int column = 0;
                while (column < columnCount)
                {
                    if (coveredUntilRow[column] > rowIndex)
                    {
                        column++;
                        continue;
                    }

                    PdfGridCell cell = row.Cells[column];
                    int columnSpan = Math.Clamp(cell.ColumnSpan, 1, columnCount - column);
                    int rowSpan = Math.Clamp(cell.RowSpan, 1, rows.Count - rowIndex);
                    for (int covered = column; covered < column + columnSpan; covered++)
                    {
                        coveredUntilRow[covered] = rowIndex + rowSpan;
                    }

                    int from = Math.Max(column, start);
                    int to = Math.Min(column + columnSpan, end);
                    if (from < to)
                    {
                        float height = row.Height > 0 || raiseCellLayout ? row.Height : row.LaidOutHeights.GetValueOrDefault(start);
                        var pdfCell = CreateCell(grid, row, cell, to - from, rowSpan, height);
                        if (raiseCellLayout)
                        {
                            pdfCell.CellEvent = new CellEvents(grid, row, rowIndex, column, start, cell.Value?.ToString() ?? string.Empty);
                        }

                        table.AddCell(pdfCell);
                    }

                    column += columnSpan;
                }
            }
        }

        private static PdfPCell CreateCell(PdfGrid grid, PdfGridRow row, PdfGridCell cell, int columnSpan, int rowSpan, float height)
        {
            PdfGridCellStyle style = cell.Style;
            PdfGridCellStyle? rowStyle = row.Style;
            PdfFont? font = style.Font ?? rowStyle?.Font;
            BaseColor textColor = ToBaseColor(style.TextBrush ?? rowStyle?.TextBrush) ?? BaseColor.Black;
            var phrase = new Phrase(cell.Value?.ToString() ?? string.Empty,
                new ITextFont(ITextFont.HELVETICA, font?.Size ?? 10f, font?.Style == PdfFontStyle.Bold ? ITextFont.BOLD : ITextFont.NORMAL, textColor));
            var pdfCell = new PdfPCell(phrase)
            {
                Colspan = columnSpan,
                Rowspan = rowSpan,
                PaddingLeft = grid.Style.CellPadding.Left,
                PaddingRight = grid.Style.CellPadding.Right,
                PaddingTop = grid.Style.CellPadding.Top,
                PaddingBottom = grid.Style.CellPadding.Bottom,
                HorizontalAlignment = cell.StringFormat.Alignment switch
                {
                    PdfTextAlignment.Center => Element.ALIGN_CENTER,
                    PdfTextAlignment.Right => Element.ALIGN_RIGHT,
                    _ => Element.ALIGN_LEFT,
                },
                VerticalAlignment = cell.StringFormat.LineAlignment == PdfVerticalAlignment.Middle ? Element.ALIGN_MIDDLE : Element.ALIGN_TOP,
            };

            PdfImage? image = style.BackgroundImage ?? rowStyle?.BackgroundImage;
            if (image != null)
            {
                // In iTextSharp, setting PdfPCell.Image clears the cell's text, so a cell with a
                // background image shows only the image here. Syncfusion draws BackgroundImage
                // behind the cell's text.
                pdfCell.Image = Image.GetInstance(image.Data);
            }

            BaseColor? background = ToBaseColor(style.BackgroundBrush ?? rowStyle?.BackgroundBrush);
            if (background != null)
            {
                pdfCell.BackgroundColor = background;
            }

            if (rowSpan == 1 && height > 0)
            {
                pdfCell.FixedHeight = height;
            }

            SetBorders(pdfCell, style.BordersIfSet ?? rowStyle?.BordersIfSet ?? style.Borders);
            return pdfCell;
        }

        private static void SetBorders(PdfPCell pdfCell, PdfBorders borders)
        {
            pdfCell.UseVariableBorders = true;
            pdfCell.Border = ITextRectangle.NO_BORDER;
            if (ToBaseColor(borders.Left.Brush) is { } left && borders.Left.Width > 0)
            {
                pdfCell.Border |= ITextRectangle.LEFT_BORDER;
                pdfCell.BorderWidthLeft = borders.Left.Width;
                pdfCell.BorderColorLeft = left;
            }

            if (ToBaseColor(borders.Right.Brush) is { } right && borders.Right.Width > 0)
            {
                pdfCell.Border |= ITextRectangle.RIGHT_BORDER;
                pdfCell.BorderWidthRight = borders.Right.Width;
                pdfCell.BorderColorRight = right;
            }

            if (ToBaseColor(borders.Top.Brush) is { } top && borders.Top.Width > 0)
            {
                pdfCell.Border |= ITextRectangle.TOP_BORDER;
                pdfCell.BorderWidthTop = borders.Top.Width;
                pdfCell.BorderColorTop = top;
            }

            if (ToBaseColor(borders.Bottom.Brush) is { } bottom && borders.Bottom.Width > 0)
            {
                pdfCell.Border |= ITextRectangle.BOTTOM_BORDER;
                pdfCell.BorderWidthBottom = borders.Bottom.Width;
                pdfCell.BorderColorBottom = bottom;
            }
        }

        /// <summary>The brush's colour, or null for no brush or a transparent one.</summary>
        private static BaseColor? ToBaseColor(PdfBrush? brush)
        {
            if (brush is PdfSolidBrush solid && solid.Color.A > 0)
            {
                return new BaseColor(solid.Color.R, solid.Color.G, solid.Color.B);
            }

            return null;
        }

        private sealed class CellEvents : IPdfPCellEvent
        {
            private readonly PdfGrid grid;
            private readonly PdfGridRow row;
            private readonly int rowIndex;
            private readonly int cellIndex;
            private readonly int sliceStart;
            private readonly string value;

            internal CellEvents(PdfGrid grid, PdfGridRow row, int rowIndex, int cellIndex, int sliceStart, string value)
            {
                this.grid = grid;
                this.row = row;
                this.rowIndex = rowIndex;
                this.cellIndex = cellIndex;
                this.sliceStart = sliceStart;
                this.value = value;
            }

            public void CellLayout(PdfPCell cell, ITextRectangle position, PdfContentByte[] canvases)
            {
                if (cell.Rowspan == 1)
                {
                    row.LaidOutHeights[sliceStart] = position.Height;
                }

                var bounds = new RectangleF(position.Left, PageHeight - position.Top, position.Width, position.Height);
                grid.OnBeginCellLayout(new PdfGridBeginCellLayoutEventArgs(rowIndex, cellIndex, value, bounds));
            }
        }

        private sealed class PageEvents : PdfPageEventHelper
        {
            private readonly PdfDocument pdf;
            private readonly bool layoutPass;

            internal PageEvents(PdfDocument pdf, bool layoutPass)
            {
                this.pdf = pdf;
                this.layoutPass = layoutPass;
            }

            /// <summary>The document page being written.</summary>
            internal PdfPage? Page { get; set; }

            /// <summary>The grid being laid out, if any.</summary>
            internal PdfGrid? Grid { get; set; }

            public override void OnStartPage(PdfWriter writer, Document document)
            {
                // A page that a grid runs onto gets a page object of its own.
                if (layoutPass && Grid != null && Page != null && writer.PageNumber != Page.Number)
                {
                    // In this stub, the page a grid runs onto is a new PdfPage that is never added
                    // to pdf.Pages, so PageCount and Pages leave it out. Syncfusion adds such
                    // pages to the document. A check box whose Page is this object still appears
                    // on that page in the writing pass, because OnEndPage matches fields by Number
                    // and not by the Pages list.
                    Grid.OnBeginPageLayout(new PdfPage { Number = writer.PageNumber });
                }
            }

            public override void OnEndPage(PdfWriter writer, Document document)
            {
                if (layoutPass)
                {
                    return;
                }

                foreach (PdfCheckBoxField field in pdf.Form.Fields.Items.Where(field => field.Page?.Number == writer.PageNumber))
                {
                    float top = PageHeight - field.Bounds.Y;
                    var box = new RadioCheckField(writer, new ITextRectangle(field.Bounds.X, top - field.Bounds.Height, field.Bounds.X + field.Bounds.Width, top), field.Name, "Yes")
                    {
                        CheckType = RadioCheckField.TYPE_CHECK,
                        Checked = field.Checked,
                        Options = field.ReadOnly ? BaseField.READ_ONLY : 0,
                        BorderColor = new BaseColor(field.BorderColor.R, field.BorderColor.G, field.BorderColor.B),
                        BorderWidth = 1,
                    };
                    writer.AddAnnotation(box.CheckField);
                }
            }
        }
    }
}
