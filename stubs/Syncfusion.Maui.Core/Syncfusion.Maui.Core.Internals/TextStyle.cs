// Stand-in for the vendor's TextStyle (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// Color and size of the glyph an SfIconView draws.
    /// </summary>
    public class TextStyle
    {
        public Color TextColor { get; set; } = Colors.Black;

        public double FontSize { get; set; } = 14;
    }
}
