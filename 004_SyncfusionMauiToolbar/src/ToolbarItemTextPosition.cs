namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Specifies the position of the text in toolbarItem.
    /// </summary>
    public enum ToolbarItemTextPosition
    {
        /// <summary>
        /// Indicates that text is placed at left side of icon.
        /// </summary>
        Left,

        /// <summary>
        /// Indicates that text is placed at right side of icon.
        /// </summary>
        Right,

        /// <summary>
        /// Indicates that text is placed at above of icon.
        /// </summary>
        Top,

        /// <summary>
        /// Indicates that text is placed at below of icon.
        /// </summary>
        Bottom

    }
}
