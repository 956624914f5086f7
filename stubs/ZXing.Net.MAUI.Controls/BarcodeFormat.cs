// Stand-in for the ZXing.Net.MAUI package's BarcodeFormat: only the members this repository calls.
namespace ZXing.Net.Maui;

/// <summary>The kind of code a generator draws.</summary>
public enum BarcodeFormat
{
    QrCode
}
