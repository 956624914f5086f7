// Stand-in for the vendor's KeyEventArgs (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// A key pressed or released on the view that listens.
    /// </summary>
    public class KeyEventArgs : EventArgs
    {
        public KeyEventArgs(KeyboardKey key)
        {
            Key = key;
        }

        public KeyboardKey Key { get; }
    }
}
