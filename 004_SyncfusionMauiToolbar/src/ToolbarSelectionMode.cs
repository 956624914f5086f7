namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Defines the SelectionMode of ToolbarItem.
    /// </summary>
    public enum ToolbarSelectionMode
    {
        /// <summary>
        /// Specifies the SelectionMode of ToolbarItem as Single Selection.
        /// </summary>
        Single,

        /// <summary>
        /// Specifies the SelectionMode of ToolbarItem as Single Deselect Selection.
        /// </summary>
        SingleDeselect,

        /// <summary>
        /// Specifies the SelectionMode of ToolbarItem as Multiple Selection.
        /// </summary>
        Multiple
    }
}
