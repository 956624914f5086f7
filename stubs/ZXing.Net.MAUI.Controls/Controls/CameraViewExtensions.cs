// Stand-in for the ZXing.Net.MAUI.Controls package's UseBarcodeReader builder extension: only the members this repository calls.
namespace ZXing.Net.Maui.Controls;

public static class CameraViewExtensions
{
    /// <summary>The reader view needs no platform handler here, so the builder is handed back as it is.</summary>
    public static MauiAppBuilder UseBarcodeReader(this MauiAppBuilder builder) => builder;
}
