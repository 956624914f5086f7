namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// One step of the <see cref="SfStepProgressBar"/>: its texts, image, status, tooltip text and the length of the connector that follows it.
    /// </summary>
    public class StepProgressBarItem : Element
    {
        /// <summary>
        /// Identifies the <see cref="PrimaryText"/> bindable property.
        /// </summary>
        public static readonly BindableProperty PrimaryTextProperty = BindableProperty.Create(nameof(PrimaryText), typeof(string), typeof(StepProgressBarItem), null, propertyChanged: (bindable, oldValue, newValue) => ((StepProgressBarItem)bindable).OnItemChanged(nameof(PrimaryText), oldValue));

        /// <summary>
        /// Identifies the <see cref="SecondaryText"/> bindable property.
        /// </summary>
        public static readonly BindableProperty SecondaryTextProperty = BindableProperty.Create(nameof(SecondaryText), typeof(string), typeof(StepProgressBarItem), null, propertyChanged: (bindable, oldValue, newValue) => ((StepProgressBarItem)bindable).OnItemChanged(nameof(SecondaryText), oldValue));

        /// <summary>
        /// Identifies the <see cref="PrimaryFormattedText"/> bindable property.
        /// </summary>
        public static readonly BindableProperty PrimaryFormattedTextProperty = BindableProperty.Create(nameof(PrimaryFormattedText), typeof(FormattedString), typeof(StepProgressBarItem), null, propertyChanged: (bindable, oldValue, newValue) => ((StepProgressBarItem)bindable).OnItemChanged(nameof(PrimaryFormattedText), oldValue));

        /// <summary>
        /// Identifies the <see cref="SecondaryFormattedText"/> bindable property.
        /// </summary>
        public static readonly BindableProperty SecondaryFormattedTextProperty = BindableProperty.Create(nameof(SecondaryFormattedText), typeof(FormattedString), typeof(StepProgressBarItem), null, propertyChanged: (bindable, oldValue, newValue) => ((StepProgressBarItem)bindable).OnItemChanged(nameof(SecondaryFormattedText), oldValue));

        /// <summary>
        /// Identifies the <see cref="ImageSource"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(StepProgressBarItem), null, propertyChanged: (bindable, oldValue, newValue) => ((StepProgressBarItem)bindable).OnItemChanged(nameof(ImageSource), oldValue));

        /// <summary>
        /// Identifies the <see cref="ProgressTrackSize"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ProgressTrackSizeProperty = BindableProperty.Create(nameof(ProgressTrackSize), typeof(double), typeof(StepProgressBarItem), 50.0);

        /// <summary>
        /// Identifies the <see cref="Status"/> bindable property.
        /// </summary>
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status), typeof(StepStatus), typeof(StepProgressBarItem), StepStatus.NotStarted);

        /// <summary>
        /// Identifies the <see cref="ToolTipText"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ToolTipTextProperty = BindableProperty.Create(nameof(ToolTipText), typeof(string), typeof(StepProgressBarItem), null);

        /// <summary>
        /// Occurs when the image or one of the texts of the step changes, with the property's old value.
        /// </summary>
        public event EventHandler<StepProgressBarPropertyChangedEventArgs>? StepProgressBarPropertyChanged;

        /// <summary>
        /// Gets or sets the main label of the step.
        /// </summary>
        public string? PrimaryText
        {
            get { return (string?)GetValue(PrimaryTextProperty); }
            set { SetValue(PrimaryTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the second label of the step.
        /// </summary>
        public string? SecondaryText
        {
            get { return (string?)GetValue(SecondaryTextProperty); }
            set { SetValue(SecondaryTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the main label as formatted text. It is shown instead of <see cref="PrimaryText"/> when set.
        /// </summary>
        public FormattedString? PrimaryFormattedText
        {
            get { return (FormattedString?)GetValue(PrimaryFormattedTextProperty); }
            set { SetValue(PrimaryFormattedTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the second label as formatted text. It is shown instead of <see cref="SecondaryText"/> when set.
        /// </summary>
        public FormattedString? SecondaryFormattedText
        {
            get { return (FormattedString?)GetValue(SecondaryFormattedTextProperty); }
            set { SetValue(SecondaryFormattedTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the image shown inside the step marker instead of its content.
        /// </summary>
        public ImageSource? ImageSource
        {
            get { return (ImageSource?)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the length of the connector that follows the step. The default value is 50.
        /// </summary>
        public double ProgressTrackSize
        {
            get { return (double)GetValue(ProgressTrackSizeProperty); }
            set { SetValue(ProgressTrackSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the status of the step.
        /// </summary>
        public StepStatus Status
        {
            get { return (StepStatus)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text of the step's tooltip.
        /// </summary>
        public string? ToolTipText
        {
            get { return (string?)GetValue(ToolTipTextProperty); }
            set { SetValue(ToolTipTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the view made from the bar's PrimaryTextTemplate for this step.
        /// </summary>
        internal View? PrimaryCustomView { get; set; }

        /// <summary>
        /// Gets or sets the view made from the bar's SecondaryTextTemplate for this step.
        /// </summary>
        internal View? SecondaryCustomView { get; set; }

        void OnItemChanged(string propertyName, object? oldValue)
        {
            StepProgressBarPropertyChanged?.Invoke(this, new StepProgressBarPropertyChangedEventArgs(propertyName, oldValue));
        }
    }
}
