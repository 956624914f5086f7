// Stand-in for the ZXing.Net.MAUI package's BarcodeDetectionEventArgs: only the members this repository calls.
namespace ZXing.Net.Maui;

/// <summary>The codes found in one look.</summary>
public class BarcodeDetectionEventArgs : EventArgs
{
    public BarcodeDetectionEventArgs(BarcodeResult[] results) => Results = results;

    public BarcodeResult[] Results { get; }
}
