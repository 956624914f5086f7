// Stand-in for the ZXing.Net.MAUI package's BarcodeFormats: only the members this repository calls.
namespace ZXing.Net.Maui;

/// <summary>The kinds of code a reader looks for.</summary>
[Flags]
public enum BarcodeFormats
{
    None = 0,
    OneDimensional = 1,
    TwoDimensional = 2
}
