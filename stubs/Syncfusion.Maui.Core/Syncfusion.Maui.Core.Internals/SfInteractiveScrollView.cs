// Stand-in for the vendor's SfInteractiveScrollView (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// A MAUI ScrollView that reports its position as ScrollChanged and scrolls one axis at a time.
    /// </summary>
    public class SfInteractiveScrollView : ScrollView
    {
        public SfInteractiveScrollView()
        {
            Scrolled += (sender, e) => ScrollChanged?.Invoke(this, new ScrollChangedEventArgs(e.ScrollX, e.ScrollY));
        }

        public event EventHandler<ScrollChangedEventArgs>? ScrollChanged;

        public void ScrollToX(double x, bool animated)
        {
            ScrollTo(x, ScrollY, animated);
        }

        public void ScrollToY(double y, bool animated)
        {
            ScrollTo(ScrollX, y, animated);
        }

        void ScrollTo(double x, double y, bool animated)
        {
            // A platform view scrolls and reports the position back; without one the position is set here.
            if (Handler?.PlatformView == null)
            {
                SetScrolledPosition(x, y);
            }
            else
            {
                _ = ScrollToAsync(x, y, animated);
            }
        }
    }
}
