// Stand-in for the vendor's SwitchSettings (Syncfusion.Maui.Buttons): only the members this repository calls.
namespace Syncfusion.Maui.Buttons
{
    /// <summary>
    /// The colours of an SfSwitch. The app sets them through a Style with this target type that it
    /// applies to the switch itself, so the values land on the SfSwitch (see SfSwitch.OnPropertyChanged).
    /// </summary>
    public class SwitchSettings : BindableObject
    {
        public static readonly BindableProperty ThumbBackgroundProperty =
            BindableProperty.Create(nameof(ThumbBackground), typeof(Color), typeof(SwitchSettings), null);

        public static readonly BindableProperty ThumbStrokeProperty =
            BindableProperty.Create(nameof(ThumbStroke), typeof(Color), typeof(SwitchSettings), null);

        public static readonly BindableProperty TrackStrokeProperty =
            BindableProperty.Create(nameof(TrackStroke), typeof(Color), typeof(SwitchSettings), null);

        public Color? ThumbBackground
        {
            get => (Color?)GetValue(ThumbBackgroundProperty);
            set => SetValue(ThumbBackgroundProperty, value);
        }

        public Color? ThumbStroke
        {
            get => (Color?)GetValue(ThumbStrokeProperty);
            set => SetValue(ThumbStrokeProperty, value);
        }

        public Color? TrackStroke
        {
            get => (Color?)GetValue(TrackStrokeProperty);
            set => SetValue(TrackStrokeProperty, value);
        }
    }
}
