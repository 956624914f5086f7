// Stand-in for the vendor's SelectionIndicatorSettings (Syncfusion.Maui.Buttons): only the members this repository calls.
namespace Syncfusion.Maui.Buttons
{
    /// <summary>
    /// How an SfSegmentedControl writes the text of its selected segment.
    /// </summary>
    public class SelectionIndicatorSettings
    {
        public Color TextColor { get; set; } = Colors.Black;
    }
}
