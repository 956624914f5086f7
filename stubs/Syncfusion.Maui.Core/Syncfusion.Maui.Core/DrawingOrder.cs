// Stand-in for the vendor's DrawingOrder (Syncfusion.Maui.Core): only the members this repository calls.
namespace Syncfusion.Maui.Core
{
    /// <summary>
    /// Where an SfView's own drawing goes relative to its children.
    /// </summary>
    public enum DrawingOrder
    {
        NoDraw,
        BelowContent,
        AboveContent,
        AboveContentWithTouch,
    }
}
