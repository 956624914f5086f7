using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Provides data for the <see cref="SfToolbar.MoreButtonTapped"/> event.
    /// </summary>
    public class ToolbarMoreButtonTappedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the items in the more items menu.
        /// </summary>
        public IList<BaseToolbarItem>? ToolbarItems { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether the more items menu stays closed.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
