// Stand-in for the vendor's SfMaskedEntry (Syncfusion.Maui.Inputs): only the members this repository calls.
using System.Text.RegularExpressions;

namespace Syncfusion.Maui.Inputs
{
    /// <summary>
    /// An entry that takes only input its mask allows. Typed text becomes <see cref="Value"/> only
    /// when all of it matches the mask (an empty entry gives a null Value); other text is refused:
    /// Value keeps what it had, and the entry shows that again when it loses focus. A Value set by
    /// code is shown as it is.
    /// </summary>
    public class SfMaskedEntry : Entry
    {
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(object), typeof(SfMaskedEntry), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((SfMaskedEntry)b).Text = n?.ToString() ?? string.Empty);

        public static readonly BindableProperty MaskProperty =
            BindableProperty.Create(nameof(Mask), typeof(string), typeof(SfMaskedEntry), null);

        public static readonly BindableProperty MaskTypeProperty =
            BindableProperty.Create(nameof(MaskType), typeof(MaskedEntryMaskType), typeof(SfMaskedEntry), MaskedEntryMaskType.RegEx);

        public SfMaskedEntry()
        {
            TextChanged += (s, e) => OnTextTyped(e.NewTextValue);
            Unfocused += (s, e) => Text = Value?.ToString() ?? string.Empty;
        }

        public object? Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public string? Mask
        {
            get => (string?)GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        public MaskedEntryMaskType MaskType
        {
            get => (MaskedEntryMaskType)GetValue(MaskTypeProperty);
            set => SetValue(MaskTypeProperty, value);
        }

        void OnTextTyped(string? text)
        {
            if (text == (Value?.ToString() ?? string.Empty))
            {
                return;
            }
            if (string.IsNullOrEmpty(text))
            {
                Value = null;
            }
            else if (string.IsNullOrEmpty(Mask) || Regex.IsMatch(text, "^(?:" + Mask + ")$"))
            {
                Value = text;
            }
        }
    }
}
