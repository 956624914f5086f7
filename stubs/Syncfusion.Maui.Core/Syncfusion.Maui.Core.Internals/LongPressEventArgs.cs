// Stand-in for the vendor's LongPressEventArgs (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// A long press at a point of the view that listens (in that view's coordinates).
    /// </summary>
    public class LongPressEventArgs : EventArgs
    {
        public LongPressEventArgs(Point touchPoint)
        {
            TouchPoint = touchPoint;
        }

        public Point TouchPoint { get; }
    }
}
