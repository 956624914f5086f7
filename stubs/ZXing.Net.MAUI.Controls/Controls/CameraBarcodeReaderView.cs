// Stand-in for the ZXing.Net.MAUI.Controls package's CameraBarcodeReaderView: only the members this repository calls.
using ZXing.Net.Maui;

namespace ZXing.Net.Maui.Controls;

/// <summary>
/// The camera view that reads codes. There is no camera off the phone: the platform host (or a
/// test) hands it what the camera would see through <see cref="Detect"/>.
/// </summary>
public class CameraBarcodeReaderView : View
{
    public static readonly BindableProperty OptionsProperty =
        BindableProperty.Create(nameof(Options), typeof(BarcodeReaderOptions), typeof(CameraBarcodeReaderView), null,
            defaultValueCreator: _ => new BarcodeReaderOptions());

    public static readonly BindableProperty IsDetectingProperty =
        BindableProperty.Create(nameof(IsDetecting), typeof(bool), typeof(CameraBarcodeReaderView), true);

    public event EventHandler<BarcodeDetectionEventArgs>? BarcodesDetected;

    public BarcodeReaderOptions Options
    {
        get => (BarcodeReaderOptions)GetValue(OptionsProperty);
        set => SetValue(OptionsProperty, value);
    }

    public bool IsDetecting
    {
        get => (bool)GetValue(IsDetectingProperty);
        set => SetValue(IsDetectingProperty, value);
    }

    /// <summary>
    /// The camera sees a code: while detecting, and if the options look for its kind, raises
    /// <see cref="BarcodesDetected"/> with it. Returns whether the event was raised.
    /// </summary>
    public bool Detect(string value, BarcodeFormats format = BarcodeFormats.TwoDimensional)
    {
        if (!IsDetecting || (Options.Formats & format) == 0)
        {
            return false;
        }
        BarcodesDetected?.Invoke(this, new BarcodeDetectionEventArgs(new[] { new BarcodeResult(value) }));
        return true;
    }
}
