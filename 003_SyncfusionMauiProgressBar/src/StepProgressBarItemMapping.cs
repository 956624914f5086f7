namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// Names the properties of a custom source class that give the <see cref="StepProgressBarItem"/> properties.
    /// </summary>
    internal class StepProgressBarItemMapping
    {
        /// <summary>
        /// Gets or sets the name of the property that gives <see cref="StepProgressBarItem.Status"/>.
        /// </summary>
        public string? StatusMapping { get; set; }

        /// <summary>
        /// Gets or sets the name of the property that gives <see cref="StepProgressBarItem.PrimaryText"/>.
        /// </summary>
        public string? PrimaryTextMapping { get; set; }

        /// <summary>
        /// Gets or sets the name of the property that gives <see cref="StepProgressBarItem.SecondaryText"/>.
        /// </summary>
        public string? SecondaryTextMapping { get; set; }

        /// <summary>
        /// Gets or sets the name of the property that gives the progress value.
        /// </summary>
        public string? ProgressValueMapping { get; set; }

        /// <summary>
        /// Gets or sets the name of the property that gives <see cref="StepProgressBarItem.ImageSource"/>.
        /// </summary>
        public string? ImageSourceMapping { get; set; }
    }
}
