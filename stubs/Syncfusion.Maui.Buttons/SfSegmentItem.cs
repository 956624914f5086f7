// Stand-in for the vendor's SfSegmentItem (Syncfusion.Maui.Buttons): only the members this repository calls.
namespace Syncfusion.Maui.Buttons
{
    /// <summary>
    /// One segment of an SfSegmentedControl.
    /// </summary>
    public class SfSegmentItem
    {
        public string? Text { get; set; }

        public SegmentTextStyle? TextStyle { get; set; }
    }
}
