using System;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Provides data for the <see cref="SfToolbar.ItemTouchInteraction"/> event.
    /// </summary>
    public class ToolbarItemTouchInteractionEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the item under the pointer, or null when the pointer is over no item.
        /// </summary>
        public SfToolbarItem? ToolbarItem { get; internal set; }

        /// <summary>
        /// Gets the pointer action.
        /// </summary>
        public ToolbarItemPointerActions PointerActions { get; internal set; }
    }
}
