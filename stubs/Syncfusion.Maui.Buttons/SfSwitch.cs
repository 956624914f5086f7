// Stand-in for the vendor's SfSwitch (Syncfusion.Maui.Buttons): only the members this repository calls.
namespace Syncfusion.Maui.Buttons
{
    /// <summary>
    /// An on/off switch whose state is a nullable bool. It is a MAUI Switch, so toggling it (a tap)
    /// sets <see cref="IsOn"/>, and every change of IsOn raises <see cref="StateChanged"/>.
    /// </summary>
    public class SfSwitch : Switch
    {
        public static readonly BindableProperty IsOnProperty =
            BindableProperty.Create(nameof(IsOn), typeof(bool?), typeof(SfSwitch), false, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((SfSwitch)b).OnIsOnChanged((bool?)n));

        public SfSwitch()
        {
            Toggled += (s, e) =>
            {
                if ((IsOn == true) != e.Value)
                {
                    IsOn = e.Value;
                }
            };
        }

        public event EventHandler<SwitchStateChangedEventArgs>? StateChanged;

        public bool? IsOn
        {
            get => (bool?)GetValue(IsOnProperty);
            set => SetValue(IsOnProperty, value);
        }

        void OnIsOnChanged(bool? isOn)
        {
            IsToggled = isOn == true;
            StateChanged?.Invoke(this, new SwitchStateChangedEventArgs(isOn));
        }

        protected override void OnPropertyChanged(string? propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == SwitchSettings.ThumbBackgroundProperty.PropertyName)
            {
                ThumbColor = (Color?)GetValue(SwitchSettings.ThumbBackgroundProperty);
            }
        }
    }
}
