// Stand-in for the vendor's IKeyboardListener (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// Receives the keys pressed on a view it was added to with AddKeyboardListener.
    /// </summary>
    public interface IKeyboardListener
    {
        bool CanBecomeFirstResponder => false;

        void OnKeyDown(KeyEventArgs args);

        void OnKeyUp(KeyEventArgs args);
    }
}
