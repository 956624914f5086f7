namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// What a step view asks of the step progress bar that owns it.
    /// </summary>
    internal interface IStepProgressBar
    {
        /// <summary>
        /// Gets a value indicating whether the bar flows from right to left.
        /// </summary>
        bool IsRTLLayout { get; }

        /// <summary>
        /// Shows the tooltip of a step.
        /// </summary>
        void ShowTooltip(StepProgressBarItem item, bool showWithAnimation);

        /// <summary>
        /// Hides the tooltip.
        /// </summary>
        void HideTooltip();

        /// <summary>
        /// Raises the bar's StepTapped event.
        /// </summary>
        void OnStepTapped(StepTappedEventArgs e);
    }
}
