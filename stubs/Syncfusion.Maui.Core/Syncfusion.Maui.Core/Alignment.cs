// Stand-in for the vendor's Alignment (Syncfusion.Maui.Core): only the members this repository calls.
namespace Syncfusion.Maui.Core
{
    /// <summary>
    /// Which side of a button's text its icon goes.
    /// </summary>
    public enum Alignment
    {
        Left,
        Top,
        Right,
        Bottom,
    }
}
