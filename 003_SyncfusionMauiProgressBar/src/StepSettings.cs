namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// The look of the steps that have one status (not started, in progress or completed) in the <see cref="SfStepProgressBar"/>:
    /// marker shape, fill, stroke, content, connector color and text style.
    /// </summary>
    public class StepSettings : Element
    {
        /// <summary>
        /// Identifies the <see cref="Background"/> bindable property.
        /// </summary>
        public static readonly BindableProperty BackgroundProperty = BindableProperty.Create(nameof(Background), typeof(Brush), typeof(StepSettings), null, propertyChanged: (bindable, oldValue, newValue) => ((StepSettings)bindable).OnSettingChanged(nameof(Background), oldValue));

        /// <summary>
        /// Identifies the <see cref="ContentFillColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ContentFillColorProperty = BindableProperty.Create(nameof(ContentFillColor), typeof(Color), typeof(StepSettings), Colors.White, propertyChanged: (bindable, oldValue, newValue) => ((StepSettings)bindable).OnSettingChanged(nameof(ContentFillColor), oldValue));

        /// <summary>
        /// Identifies the <see cref="ContentType"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ContentTypeProperty = BindableProperty.Create(nameof(ContentType), typeof(StepContentType), typeof(StepSettings), StepContentType.None, propertyChanged: (bindable, oldValue, newValue) => ((StepSettings)bindable).OnSettingChanged(nameof(ContentType), oldValue));

        /// <summary>
        /// Identifies the <see cref="ProgressColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ProgressColorProperty = BindableProperty.Create(nameof(ProgressColor), typeof(Color), typeof(StepSettings), Color.FromArgb("#6750A4"), propertyChanged: (bindable, oldValue, newValue) => ((StepSettings)bindable).OnSettingChanged(nameof(ProgressColor), oldValue));

        /// <summary>
        /// Identifies the <see cref="ShapeType"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ShapeTypeProperty = BindableProperty.Create(nameof(ShapeType), typeof(StepShapeType), typeof(StepSettings), StepShapeType.Circle, propertyChanged: (bindable, oldValue, newValue) => ((StepSettings)bindable).OnSettingChanged(nameof(ShapeType), oldValue));

        /// <summary>
        /// Identifies the <see cref="Stroke"/> bindable property.
        /// </summary>
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(StepSettings), null, propertyChanged: (bindable, oldValue, newValue) => ((StepSettings)bindable).OnSettingChanged(nameof(Stroke), oldValue));

        /// <summary>
        /// Identifies the <see cref="TextStyle"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextStyleProperty = BindableProperty.Create(nameof(TextStyle), typeof(StepTextStyle), typeof(StepSettings), null, propertyChanged: (bindable, oldValue, newValue) => ((StepSettings)bindable).OnSettingChanged(nameof(TextStyle), oldValue), defaultValueCreator: (bindable) => new StepTextStyle());

        /// <summary>
        /// Occurs when a property of the settings changes, with the property's old value.
        /// </summary>
        public event EventHandler<StepProgressBarPropertyChangedEventArgs>? StepProgressBarPropertyChanged;

        /// <summary>
        /// Gets or sets the brush that fills the step marker.
        /// </summary>
        public Brush? Background
        {
            get { return (Brush?)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the content drawn inside the step marker.
        /// </summary>
        public Color ContentFillColor
        {
            get { return (Color)GetValue(ContentFillColorProperty); }
            set { SetValue(ContentFillColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets what is drawn inside the step marker.
        /// </summary>
        public StepContentType ContentType
        {
            get { return (StepContentType)GetValue(ContentTypeProperty); }
            set { SetValue(ContentTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the connector's progress leading into a step with this status.
        /// </summary>
        public Color ProgressColor
        {
            get { return (Color)GetValue(ProgressColorProperty); }
            set { SetValue(ProgressColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the shape of the step marker.
        /// </summary>
        public StepShapeType ShapeType
        {
            get { return (StepShapeType)GetValue(ShapeTypeProperty); }
            set { SetValue(ShapeTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the step marker's outline. No outline is drawn when it is null.
        /// </summary>
        public Color? Stroke
        {
            get { return (Color?)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text style of the step's labels.
        /// </summary>
        public StepTextStyle? TextStyle
        {
            get { return (StepTextStyle?)GetValue(TextStyleProperty); }
            set { SetValue(TextStyleProperty, value); }
        }

        void OnSettingChanged(string propertyName, object? oldValue)
        {
            StepProgressBarPropertyChanged?.Invoke(this, new StepProgressBarPropertyChangedEventArgs(propertyName, oldValue));
        }
    }
}
