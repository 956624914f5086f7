namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// Specifies the status of a step in the <see cref="SfStepProgressBar"/>.
    /// </summary>
    public enum StepStatus
    {
        /// <summary>
        /// The step has not begun.
        /// </summary>
        NotStarted,

        /// <summary>
        /// The step is in progress.
        /// </summary>
        InProgress,

        /// <summary>
        /// The step has been completed.
        /// </summary>
        Completed,
    }

    /// <summary>
    /// Specifies where the labels of a step go relative to its marker.
    /// </summary>
    public enum LabelPosition
    {
        /// <summary>
        /// Before the marker.
        /// </summary>
        Start,

        /// <summary>
        /// After the marker.
        /// </summary>
        End,

        /// <summary>
        /// Above the marker.
        /// </summary>
        Top,

        /// <summary>
        /// Below the marker.
        /// </summary>
        Bottom,
    }

    /// <summary>
    /// Specifies the direction in which the steps of the <see cref="SfStepProgressBar"/> follow each other.
    /// </summary>
    public enum StepProgressBarOrientation
    {
        /// <summary>
        /// From left to right.
        /// </summary>
        Horizontal,

        /// <summary>
        /// From top to bottom.
        /// </summary>
        Vertical,
    }

    /// <summary>
    /// Specifies what is drawn inside a step marker.
    /// </summary>
    public enum StepContentType
    {
        /// <summary>
        /// Nothing.
        /// </summary>
        None,

        /// <summary>
        /// The step's number, starting at 1.
        /// </summary>
        Numeral,

        /// <summary>
        /// A tick.
        /// </summary>
        Tick,

        /// <summary>
        /// A cross.
        /// </summary>
        Cross,

        /// <summary>
        /// A dot.
        /// </summary>
        Dot,
    }

    /// <summary>
    /// Specifies the shape of a step marker.
    /// </summary>
    public enum StepShapeType
    {
        /// <summary>
        /// A circle.
        /// </summary>
        Circle,

        /// <summary>
        /// A square.
        /// </summary>
        Square,
    }
}
