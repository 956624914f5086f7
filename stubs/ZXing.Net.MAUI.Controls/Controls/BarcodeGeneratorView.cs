// Stand-in for the ZXing.Net.MAUI.Controls package's BarcodeGeneratorView: only the members this repository calls.
using ZXing.Net.Maui;

namespace ZXing.Net.Maui.Controls;

/// <summary>
/// The view that shows a value as a code. Drawing it is the renderer's part, which there is none of
/// off the phone: the view holds the value and the kind of code it is drawn as.
/// </summary>
public class BarcodeGeneratorView : View
{
    public static readonly BindableProperty FormatProperty =
        BindableProperty.Create(nameof(Format), typeof(BarcodeFormat), typeof(BarcodeGeneratorView), BarcodeFormat.QrCode);

    public static readonly BindableProperty ValueProperty =
        BindableProperty.Create(nameof(Value), typeof(string), typeof(BarcodeGeneratorView), null);

    public BarcodeFormat Format
    {
        get => (BarcodeFormat)GetValue(FormatProperty);
        set => SetValue(FormatProperty, value);
    }

    public string? Value
    {
        get => (string?)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }
}
