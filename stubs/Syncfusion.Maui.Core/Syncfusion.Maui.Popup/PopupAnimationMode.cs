// Stand-in for the vendor's PopupAnimationMode (Syncfusion.Maui.Popup): only the members this repository calls.
namespace Syncfusion.Maui.Popup
{
    public enum PopupAnimationMode
    {
        None,
    }
}
