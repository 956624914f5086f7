// Stand-in for the vendor's PointerActions (Syncfusion.Maui.Core.Internals): only the members this repository calls.
// The order is that of the toolbar's ToolbarItemPointerActions, which is cast from this by number.
namespace Syncfusion.Maui.Core.Internals
{
    public enum PointerActions
    {
        Entered,
        Moved,
        Pressed,
        Exited,
        Released,
    }
}
