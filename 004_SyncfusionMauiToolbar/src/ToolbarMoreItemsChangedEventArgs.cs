using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Provides data for the <see cref="SfToolbar.MoreItemsChanged"/> event.
    /// </summary>
    public class ToolbarMoreItemsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the items now in the more items menu.
        /// </summary>
        public IList<BaseToolbarItem>? ToolbarItems { get; internal set; }
    }
}
