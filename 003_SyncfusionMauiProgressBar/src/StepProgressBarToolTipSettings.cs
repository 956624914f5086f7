namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// The look of the tooltip of the <see cref="SfStepProgressBar"/>.
    /// A change of any of its properties raises <see cref="BindableObject.PropertyChanged"/>.
    /// </summary>
    public class StepProgressBarToolTipSettings : Element
    {
        /// <summary>
        /// Identifies the <see cref="Background"/> bindable property.
        /// </summary>
        public static readonly BindableProperty BackgroundProperty = BindableProperty.Create(nameof(Background), typeof(Brush), typeof(StepProgressBarToolTipSettings), null, defaultValueCreator: (bindable) => new SolidColorBrush(Color.FromArgb("#1C1B1F")));

        /// <summary>
        /// Identifies the <see cref="Stroke"/> bindable property.
        /// </summary>
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(StepProgressBarToolTipSettings), null);

        /// <summary>
        /// Identifies the <see cref="TextStyle"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextStyleProperty = BindableProperty.Create(nameof(TextStyle), typeof(StepTextStyle), typeof(StepProgressBarToolTipSettings), null, defaultValueCreator: (bindable) => new StepTextStyle() { TextColor = Color.FromArgb("#F4EFF4") });

        /// <summary>
        /// Gets or sets the brush that fills the tooltip.
        /// </summary>
        public Brush? Background
        {
            get { return (Brush?)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the tooltip's outline. No outline is drawn when it is null.
        /// </summary>
        public Color? Stroke
        {
            get { return (Color?)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text style of the tooltip text.
        /// </summary>
        public StepTextStyle? TextStyle
        {
            get { return (StepTextStyle?)GetValue(TextStyleProperty); }
            set { SetValue(TextStyleProperty, value); }
        }
    }
}
