// Stand-in for the vendor's Syncfusion.Maui.Core.Graphics namespace: 003 and 004 import it but call nothing from it.
// This internal marker keeps the namespace present in the assembly.
namespace Syncfusion.Maui.Core.Graphics
{
    internal static class NamespaceMarker
    {
    }
}
