// Stand-in for the vendor's ITouchListener (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// Receives the pointer actions on a view it was added to with AddTouchListener.
    /// </summary>
    public interface ITouchListener
    {
        void OnTouch(PointerEventArgs e);
    }
}
