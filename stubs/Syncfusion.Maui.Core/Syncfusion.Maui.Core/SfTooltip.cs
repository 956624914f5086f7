// Stand-in for the vendor's SfTooltip (Syncfusion.Maui.Core): only the members this repository calls.
namespace Syncfusion.Maui.Core
{
    /// <summary>
    /// A tooltip bubble: its Content (a label) on its Background, shown on the Position side of its target.
    /// It starts hidden. There are no animations here.
    /// </summary>
    public class SfTooltip : ContentView
    {
        public SfTooltip()
        {
            IsVisible = false;
        }

        public TooltipPosition Position { get; set; } = TooltipPosition.Top;

        public void Show()
        {
            IsVisible = true;
        }

        public void Hide(bool animated = true)
        {
            IsVisible = false;
        }
    }
}
