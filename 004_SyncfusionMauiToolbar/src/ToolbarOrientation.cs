namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Defines the alignment of ToolbarItems inside SfToolbar.
    /// </summary>
    public enum ToolbarOrientation
    {
        /// <summary>
        /// Specifies the ToolbarItems inside SfToolbar are horizontally aligned.
        /// </summary>
        Horizontal,

        /// <summary>
        /// Specifies the ToolbarItems inside SfToolbar are vertically aligned.
        /// </summary>
        Vertical
    }
}
