namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Specifies the ToolTip position from its bounds.
    /// </summary>
    public enum ToolbarRelativePosition
    {
        /// <summary>
        /// positioned based on the space availability.
        /// </summary>
        Auto,

        /// <summary>
        /// positioned at the left side of the toolbar.
        /// </summary>
        Left,

        /// <summary>
        /// positioned at the top of the toolbar.
        /// </summary>
        Top,

        /// <summary>
        /// positioned at the right side of the toolbar.
        /// </summary>
        Right,

        /// <summary>
        /// positioned at the bottom of the toolbar.
        /// </summary>
        Bottom,
    }
}
