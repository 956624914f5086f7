// Stand-in for the vendor's SegmentTextStyle (Syncfusion.Maui.Buttons): only the members this repository calls.
namespace Syncfusion.Maui.Buttons
{
    /// <summary>
    /// How a segment writes its text while not selected.
    /// </summary>
    public class SegmentTextStyle
    {
        public Color? TextColor { get; set; }
    }
}
