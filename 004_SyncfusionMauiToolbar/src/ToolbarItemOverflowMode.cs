namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Defines whether toolbar items will be wrapped to next line or hide toolbar items based on available width.
    /// </summary>
    public enum ToolbarItemOverflowMode
    {
        /// <summary>
        /// Indicates that if all the items does not fit in the visible area, then horizontal scroll will be added. 
        /// </summary>
        Scroll,

        /// <summary>
        /// Indicates that if items does not fit in the visible area, then forward and backward navigation button will be added to scroll the items horizontally.
        /// </summary>
        NavigationButtons,

        /// <summary>
        /// Indicates that if all the items does not fit in the visible area, then more item button will be added.
        /// </summary>
        MoreButton
    }
}
