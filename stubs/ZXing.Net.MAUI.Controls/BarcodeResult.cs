// Stand-in for the ZXing.Net.MAUI package's BarcodeResult: only the members this repository calls.
namespace ZXing.Net.Maui;

/// <summary>One code the reader found.</summary>
public class BarcodeResult
{
    public BarcodeResult(string value) => Value = value;

    public string Value { get; }
}
