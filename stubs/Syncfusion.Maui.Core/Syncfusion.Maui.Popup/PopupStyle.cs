// Stand-in for the vendor's PopupStyle (Syncfusion.Maui.Popup): only the members this repository calls.
namespace Syncfusion.Maui.Popup
{
    /// <summary>
    /// How an SfPopup looks: its background, its shadow and its corners.
    /// </summary>
    public class PopupStyle
    {
        public Brush PopupBackground { get; set; } = Brush.White;

        public bool HasShadow { get; set; }

        public CornerRadius CornerRadius { get; set; }
    }
}
