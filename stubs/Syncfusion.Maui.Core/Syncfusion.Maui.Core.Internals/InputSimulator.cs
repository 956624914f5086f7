// Part of the stand-in for the vendor's touch handling (Syncfusion.Maui.Core.Internals), for a host or a
// test with no touch screen: it finds the view under a point as a platform would and hands it the action
// through the same path as the MAUI gesture recognizers (ListenerExtensions).
namespace Syncfusion.Maui.Core.Internals
{
    public static class InputSimulator
    {
        /// <summary>
        /// A finger put down and lifted at a point of <paramref name="root"/> (in its coordinates):
        /// Pressed and Released to the touch listener under it, then a tap to the tap listener under it.
        /// </summary>
        public static void Tap(View root, Point point)
        {
            Touch(root, PointerActions.Pressed, point);
            Touch(root, PointerActions.Released, point);
            if (Find(root, point, l => l.Gesture.Any(g => g is ITapGestureListener)) is (View view, Point at))
            {
                ListenerExtensions.Tap(view, at);
            }
        }

        /// <summary>
        /// A long press at a point of <paramref name="root"/>, to the long-press listener under it.
        /// </summary>
        public static void LongPress(View root, Point point)
        {
            if (Find(root, point, l => l.Gesture.Any(g => g is ILongPressGestureListener)) is (View view, Point at))
            {
                ListenerExtensions.LongPress(view, at);
            }
        }

        /// <summary>
        /// One pointer action at a point of <paramref name="root"/>, to the touch listener under it.
        /// </summary>
        public static void Touch(View root, PointerActions action, Point point)
        {
            if (Find(root, point, l => l.Touch.Count > 0) is (View view, Point at))
            {
                ListenerExtensions.Touch(view, action, at);
            }
        }

        /// <summary>
        /// The deepest, topmost visible and enabled view at the point that has a wanted listener, with the
        /// point in its coordinates. Children are placed by their Frame; scroll views shift their content.
        /// </summary>
        static (View, Point)? Find(View view, Point point, Func<ListenerExtensions.Listeners, bool> wanted)
        {
            if (!view.IsVisible || !view.IsEnabled || view.InputTransparent)
            {
                return null;
            }

            var inner = view is ScrollView scrollView ? new Point(point.X + scrollView.ScrollX, point.Y + scrollView.ScrollY) : point;
            var children = ((IVisualTreeElement)view).GetVisualChildren();
            for (int i = children.Count - 1; i >= 0; i--)
            {
                if (children[i] is View child && child.Frame.Contains(inner)
                    && Find(child, new Point(inner.X - child.Frame.X, inner.Y - child.Frame.Y), wanted) is { } hit)
                {
                    return hit;
                }
            }

            return ListenerExtensions.Get(view) is { } listeners && wanted(listeners) ? (view, point) : null;
        }
    }
}
