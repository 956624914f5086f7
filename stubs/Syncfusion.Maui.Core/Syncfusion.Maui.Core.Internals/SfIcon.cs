// Stand-in for the vendor's SfIcon (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    public enum SfIcon
    {
        ArrowLeft,
        ArrowUp,
        ChevronLeft,
        ChevronRight,
        ChevronUp,
        ChevronDown,
        Ellipsis,
    }
}
