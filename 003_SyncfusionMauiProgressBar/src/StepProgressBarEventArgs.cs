namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// Provides data for the <see cref="SfStepProgressBar.StepTapped"/> event.
    /// </summary>
    public class StepTappedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the step item that was tapped.
        /// </summary>
        public StepProgressBarItem? StepItem { get; internal set; }
    }

    /// <summary>
    /// Provides data for a change of a property of a step item or of step settings.
    /// </summary>
    public class StepProgressBarPropertyChangedEventArgs : EventArgs
    {
        internal StepProgressBarPropertyChangedEventArgs(string propertyName, object? oldValue)
        {
            PropertyName = propertyName;
            OldValue = oldValue;
        }

        /// <summary>
        /// Gets the name of the changed property.
        /// </summary>
        public string PropertyName { get; }

        /// <summary>
        /// Gets the value the property had before the change.
        /// </summary>
        public object? OldValue { get; }
    }

    /// <summary>
    /// Provides data for the <see cref="SfLinearProgressBar.ProgressChanged"/> event.
    /// </summary>
    public class ProgressValueEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the progress value that has been reached.
        /// </summary>
        public double Progress { get; internal set; }
    }
}
