using System;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Provides data for the <see cref="SfToolbar.ItemLongPressed"/> event.
    /// </summary>
    public class ToolbarItemLongPressedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the item long pressed.
        /// </summary>
        public SfToolbarItem? ToolbarItem { get; internal set; }
    }
}
