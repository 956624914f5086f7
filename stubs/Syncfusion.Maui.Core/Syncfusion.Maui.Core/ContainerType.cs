// Stand-in for the vendor's ContainerType (Syncfusion.Maui.Core): only the members this repository calls.
namespace Syncfusion.Maui.Core
{
    /// <summary>
    /// How an SfTextInputLayout frames its input: on a filled background with a line under it, or bare.
    /// </summary>
    public enum ContainerType
    {
        Filled,
        None,
    }
}
