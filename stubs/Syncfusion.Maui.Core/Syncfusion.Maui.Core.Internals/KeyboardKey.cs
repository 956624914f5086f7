// Stand-in for the vendor's KeyboardKey (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    public enum KeyboardKey
    {
        None,
        Enter,
    }
}
