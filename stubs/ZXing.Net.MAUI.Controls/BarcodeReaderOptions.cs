// Stand-in for the ZXing.Net.MAUI package's BarcodeReaderOptions: only the members this repository calls.
namespace ZXing.Net.Maui;

/// <summary>What the reader looks for and how.</summary>
public class BarcodeReaderOptions
{
    public BarcodeFormats Formats { get; set; } = BarcodeFormats.OneDimensional | BarcodeFormats.TwoDimensional;

    public bool AutoRotate { get; set; }

    public bool Multiple { get; set; }
}
