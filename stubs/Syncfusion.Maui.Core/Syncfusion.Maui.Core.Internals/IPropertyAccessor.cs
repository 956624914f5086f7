// Stand-in for the vendor's IPropertyAccessor (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// Reads and writes one property of an object.
    /// </summary>
    public interface IPropertyAccessor
    {
        object? GetValue(object target);

        void SetValue(object target, object? value);
    }
}
