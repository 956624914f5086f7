/*
 * Wraps a toolbar item's own View as a keyboard-focusable toolbar entry. The constructor copies
 * the item's enabled state and hosts the View as content when one is set. Pressing Enter runs the
 * toolbar's selection sequence and then shows the item's overlay toolbar if it has one.
 */
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Microsoft.Maui.Controls.Shapes;

namespace Syncfusion.Maui.Toolbar
{
    internal class CustomToolbarItemView : SfContentView, IKeyboardListener
    {
        private SfToolbarItem toolbarItem;

        private IToolbar toolbar;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomToolbarItemView"/> class.
        /// </summary>
        /// <param name="toolbarItem">Specifies the IToolbarItem.</param>
        /// <param name="toolbar">Specifies the Toolbar.</param>
        internal CustomToolbarItemView(SfToolbarItem toolbarItem, IToolbar toolbar)
        {
            this.toolbar = toolbar;
            this.toolbarItem = toolbarItem;
            this.IsEnabled = toolbarItem.IsEnabled;
            if (this.toolbarItem.View != null)
            {
                this.Content = this.toolbarItem.View;
            }

            // Sets this view's own drawing to sit below the hosted content.
            this.DrawingOrder = DrawingOrder.BelowContent;
        }

        /// <inheritdoc/>
        void IKeyboardListener.OnKeyDown(KeyEventArgs args)
        {
            if (args.Key == KeyboardKey.Enter)
            {
                this.OnEnterKeyClicked();
            }
        }

        /// <inheritdoc/>
        void IKeyboardListener.OnKeyUp(KeyEventArgs args)
        {
        }

        /// <summary>
        /// Update the toolbar item selection.
        /// </summary>
        private void OnEnterKeyClicked()
        {
            if (this.toolbarItem != null)
            {
                // Finds and store the previous selected ToolbarItem
                var previousItem = this.toolbar.GetPreviousSelectedItem();
                // The order of these calls matters. The tapped event receives the old selection
                // before UpdateItemSelection changes it. Only after that is the stored previous
                // item replaced, so the next press treats this item as the previous one.
                this.toolbar.InvokeTappedEvent(this.toolbarItem, previousItem);
                ToolbarHelper.UpdateItemSelection(this.toolbarItem, previousItem, this.toolbar);
                this.toolbar.UpdatePreviousSelectedItem(this.toolbarItem);
                if (this.toolbarItem.OverlayToolbar != null)
                {
                    this.toolbarItem.OverlayToolbar.IsVisible = true;
                }
            }
        }
    }
}
