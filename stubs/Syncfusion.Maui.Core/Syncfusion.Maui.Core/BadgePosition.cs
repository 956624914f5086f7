// Stand-in for the vendor's BadgePosition (Syncfusion.Maui.Core): only the members this repository calls.
namespace Syncfusion.Maui.Core
{
    /// <summary>
    /// Where an SfBadgeView puts its badge over the content.
    /// </summary>
    public enum BadgePosition
    {
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft,
        Center,
    }
}
