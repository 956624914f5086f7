namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Defines the space occupancy direction of ToolbarItem.
    /// </summary>
    public enum ToolbarItemAlignment
    {
        /// <summary>
        /// Indicates that the ToolbarItem is loaded in the start position of stack.
        /// </summary>
        Start,

        /// <summary>
        /// Indicates that the ToolbarItem is loaded in the center of stack.
        /// </summary>
        Center,

        /// <summary>
        /// Indicates that the ToolbarItem is loaded in the end position of stack.
        /// </summary>
        End
    }
}
