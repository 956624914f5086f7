// Stand-in for the vendor's ILongPressGestureListener (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// Receives the long presses on a view it was added to with AddGestureListener.
    /// </summary>
    public interface ILongPressGestureListener : IGestureListener
    {
        void OnLongPress(LongPressEventArgs e);
    }
}
