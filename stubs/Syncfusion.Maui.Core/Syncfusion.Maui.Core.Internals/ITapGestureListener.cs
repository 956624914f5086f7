// Stand-in for the vendor's ITapGestureListener (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// Receives the taps on a view it was added to with AddGestureListener.
    /// </summary>
    public interface ITapGestureListener : IGestureListener
    {
        void OnTap(TapEventArgs e);
    }
}
