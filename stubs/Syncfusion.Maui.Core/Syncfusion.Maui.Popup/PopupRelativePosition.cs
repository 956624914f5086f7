// Stand-in for the vendor's PopupRelativePosition (Syncfusion.Maui.Popup): only the members this repository calls.
namespace Syncfusion.Maui.Popup
{
    public enum PopupRelativePosition
    {
        AlignTop,
        AlignLeft,
        AlignRight,
        AlignBottom,
    }
}
