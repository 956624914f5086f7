// Stand-in for the vendor's Syncfusion.Drawing types (Color, PointF, SizeF, RectangleF): only the members this repository calls.
namespace Syncfusion.Drawing
{
    /// <summary>An ARGB colour.</summary>
    public readonly struct Color
    {
        private Color(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public static Color Transparent => new Color(0, 255, 255, 255);

        public static Color Gray => new Color(255, 128, 128, 128);

        public static Color FromArgb(int alpha, int red, int green, int blue)
        {
            return new Color((byte)alpha, (byte)red, (byte)green, (byte)blue);
        }
    }

    /// <summary>A point; the origin is the top-left corner.</summary>
    public struct PointF
    {
        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }

    public struct SizeF
    {
        public SizeF(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; set; }

        public float Height { get; set; }
    }

    /// <summary>A rectangle whose X and Y are its top-left corner.</summary>
    public struct RectangleF
    {
        public RectangleF(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }
    }
}
