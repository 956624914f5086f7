// Stand-in for the vendor's IGestureListener (Syncfusion.Maui.Core.Internals): the common type of the
// gesture listeners that AddGestureListener takes.
namespace Syncfusion.Maui.Core.Internals
{
    public interface IGestureListener
    {
    }
}
