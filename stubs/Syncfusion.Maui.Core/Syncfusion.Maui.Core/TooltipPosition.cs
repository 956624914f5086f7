// Stand-in for the vendor's tooltip position (Syncfusion.Maui.Core): the side of its target a tooltip shows on.
namespace Syncfusion.Maui.Core
{
    public enum TooltipPosition
    {
        Left,
        Top,
        Right,
        Bottom,
    }
}
