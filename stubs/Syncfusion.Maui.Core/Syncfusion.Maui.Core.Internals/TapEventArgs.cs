// Stand-in for the vendor's TapEventArgs (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// A tap at a point of the view that listens (in that view's coordinates).
    /// </summary>
    public class TapEventArgs : EventArgs
    {
        public TapEventArgs(Point tapPoint)
        {
            TapPoint = tapPoint;
        }

        public Point TapPoint { get; }
    }
}
