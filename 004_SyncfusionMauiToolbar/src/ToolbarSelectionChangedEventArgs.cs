using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Provides data for the <see cref="SfToolbar.SelectionChanged"/> event.
    /// </summary>
    public class ToolbarSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the items added to the selection.
        /// </summary>
        public IList<SfToolbarItem>? NewToolbarItems { get; internal set; }

        /// <summary>
        /// Gets the items removed from the selection.
        /// </summary>
        public IList<SfToolbarItem>? OldToolbarItems { get; internal set; }
    }
}
