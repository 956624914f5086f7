// Stand-in for the vendor's mask-type enum of SfMaskedEntry (Syncfusion.Maui.Inputs): only the members this repository calls.
namespace Syncfusion.Maui.Inputs
{
    /// <summary>
    /// How an SfMaskedEntry reads its Mask: as a regular expression the whole input must match.
    /// </summary>
    public enum MaskedEntryMaskType
    {
        RegEx,
    }
}
