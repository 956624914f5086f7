// Stand-in for the vendor's PointerEventArgs (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// One pointer action at a point of the view that listens (in that view's coordinates).
    /// </summary>
    public class PointerEventArgs : EventArgs
    {
        public PointerEventArgs(PointerActions action, Point touchPoint)
        {
            Action = action;
            TouchPoint = touchPoint;
        }

        public PointerActions Action { get; }

        public Point TouchPoint { get; }
    }
}
