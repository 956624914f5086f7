namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Defines the type of pointer action.
    /// </summary>
    public enum ToolbarItemPointerActions
    {
        /// <summary>
        /// Specifies ToolbarItem is entered.
        /// </summary>
        Entered,

        /// <summary>
        /// Specifies ToolbarItem is moved.
        /// </summary>
        Moved,

        /// <summary>
        /// Specifies ToolbarItem is pressed.
        /// </summary>
        Pressed,

        /// <summary>
        /// Specifies ToolbarItem is exited.
        /// </summary>
        Exited,

        /// <summary>
        /// Specifies ToolbarItem is released.
        /// </summary>
        Released,
    }
}
