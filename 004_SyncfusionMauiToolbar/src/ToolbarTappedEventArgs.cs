using System;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Provides data for the <see cref="SfToolbar.Tapped"/> event.
    /// </summary>
    public class ToolbarTappedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the item tapped.
        /// </summary>
        public SfToolbarItem? NewToolbarItem { get; internal set; }

        /// <summary>
        /// Gets the item tapped before it.
        /// </summary>
        public SfToolbarItem? PreviousToolbarItem { get; internal set; }
    }
}
