// Stand-in for the vendor's Syncfusion.Pdf.Graphics types (brushes, pens, colours, fonts, string formats, images, layout settings): only the members this repository calls.
using System.IO;
using Syncfusion.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    public struct PdfColor
    {
        public PdfColor(byte red, byte green, byte blue)
        {
            A = 255;
            R = red;
            G = green;
            B = blue;
        }

        public PdfColor(Color color)
        {
            A = color.A;
            R = color.R;
            G = color.G;
            B = color.B;
        }

        /// <summary>
        /// A, R, G and B are internal in this stub, so only this assembly can read them, while
        /// Syncfusion's PdfColor exposes them as public properties.
        /// </summary>
        internal byte A { get; }

        internal byte R { get; }

        internal byte G { get; }

        internal byte B { get; }
    }

    public abstract class PdfBrush
    {
    }

    public class PdfSolidBrush : PdfBrush
    {
        public PdfSolidBrush(PdfColor color)
        {
            Color = color;
        }

        public PdfSolidBrush(Color color)
            : this(new PdfColor(color))
        {
        }

        public PdfColor Color { get; }
    }

    public static class PdfBrushes
    {
        public static PdfBrush Transparent => new PdfSolidBrush(Color.Transparent);

        public static PdfBrush DarkGray => new PdfSolidBrush(new PdfColor(169, 169, 169));
    }

    public class PdfPen
    {
        public PdfPen(PdfBrush brush, float width)
        {
            Brush = brush;
            Width = width;
        }

        public PdfBrush Brush { get; set; }

        public float Width { get; set; }
    }

    public enum PdfFontFamily
    {
        Helvetica,
    }

    public enum PdfFontStyle
    {
        Regular,
        Bold,
    }

    public abstract class PdfFont
    {
        protected PdfFont(float size, PdfFontStyle style)
        {
            Size = size;
            Style = style;
        }

        public float Size { get; }

        public PdfFontStyle Style { get; }
    }

    /// <summary>One of the fonts every PDF reader has.</summary>
    public class PdfStandardFont : PdfFont
    {
        public PdfStandardFont(PdfFontFamily fontFamily, float size)
            : this(fontFamily, size, PdfFontStyle.Regular)
        {
        }

        public PdfStandardFont(PdfFontFamily fontFamily, float size, PdfFontStyle style)
            : base(size, style)
        {
            FontFamily = fontFamily;
        }

        public PdfFontFamily FontFamily { get; }
    }

    public enum PdfTextAlignment
    {
        Left,
        Center,
        Right,
    }

    public enum PdfVerticalAlignment
    {
        Top,
        Middle,
    }

    public class PdfStringFormat
    {
        public PdfStringFormat()
        {
        }

        public PdfStringFormat(PdfTextAlignment alignment, PdfVerticalAlignment lineAlignment)
        {
            Alignment = alignment;
            LineAlignment = lineAlignment;
        }

        public PdfTextAlignment Alignment { get; set; }

        public PdfVerticalAlignment LineAlignment { get; set; }
    }

    public class PdfImage
    {
        private PdfImage(byte[] data)
        {
            Data = data;
        }

        internal byte[] Data { get; }

        public static PdfImage FromStream(Stream stream)
        {
            using var copy = new MemoryStream();
            stream.CopyTo(copy);
            return new PdfImage(copy.ToArray());
        }
    }

    public enum PdfLayoutType
    {
        Paginate,
    }

    public enum PdfLayoutBreakType
    {
        FitPage,
        FitElement,
    }

    public class BeginPageLayoutEventArgs
    {
        internal BeginPageLayoutEventArgs(PdfPage page)
        {
            Page = page;
        }

        /// <summary>The page about to be laid out.</summary>
        public PdfPage Page { get; }
    }

    public delegate void BeginPageLayoutEventHandler(object sender, BeginPageLayoutEventArgs e);
}
