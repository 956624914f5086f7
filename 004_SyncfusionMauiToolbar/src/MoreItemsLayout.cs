/*
 * Lays out the toolbar's overflow items as a vertical list for the more-items popup. It builds one
 * MoreItemView for each SfToolbarItem and one SeparatorView for each SeparatorToolbarItem, in list
 * order. itemViewMap links each toolbar item to its row, so tap, touch and long-press points can
 * be mapped back to an item, and selection changes can redraw just the affected rows. A tap
 * selects the item, raises the toolbar's tapped event and hides the popup; a long press raises the
 * long-press event and also hides it. UpdateMoreItemLayout rebuilds the children and the map
 * together so the two stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.Toolbar
{
    internal class MoreItemsLayout : SfView, ITapGestureListener, ITouchListener, ILongPressGestureListener
    {
        /// <summary>
        /// Source list of overflow items, replaced by UpdateMoreItemLayout; when it is null,
        /// AddChildren and MeasureContent do nothing.
        /// </summary>
        List<BaseToolbarItem> moreItems;

        IToolbar toolbar;

        /// <summary>
        /// Only SfToolbarItem entries get a map entry. Separators are children without one, so hit
        /// testing never returns a separator.
        /// </summary>
        Dictionary<SfToolbarItem, MoreItemView> itemViewMap;

        /// <summary>
        /// Set by MeasureContent to the measured width and the stacked height capped at 300.
        /// </summary>
        Size availableSize;

        internal MoreItemsLayout(IToolbar toolbar)
        {
            this.toolbar = toolbar;
            this.moreItems = toolbar.MoreItems;
            this.itemViewMap = new Dictionary<SfToolbarItem, MoreItemView>();

            this.AddTouchListener(this);
            this.AddGestureListener(this);
            this.AddChildren();
            this.DrawingOrder = DrawingOrder.AboveContent;
        }

        void ILongPressGestureListener.OnLongPress(LongPressEventArgs e)
        {
            SfToolbarItem selectedItem = this.GetSelectedMoreItem(e.TouchPoint);
            if (selectedItem != null)
            {
                this.toolbar.InvokeLongPressEvent(selectedItem);
            }

            // The popup closes after every long press, even one that hit no item or landed on a
            // separator.
            this.toolbar.HideMoreItemPopup();
        }

        void ITapGestureListener.OnTap(TapEventArgs e)
        {
            var selectedItem = this.GetSelectedMoreItem(e.TapPoint);
            this.OnMoreItemClicked(selectedItem);
        }

        void ITouchListener.OnTouch(PointerEventArgs e)
        {
            var selectedItem = this.GetSelectedMoreItem(e.TouchPoint);
            // The touch event reaches the toolbar even when the point is on no row, in which case
            // the item is null. The pointer action is converted by numeric value.
            this.toolbar.InvokeTouchEvent(selectedItem, (ToolbarItemPointerActions)e.Action);
        }

        internal void UpdateMoreItemLayout(List<BaseToolbarItem> moreItems)
        {
            this.moreItems = moreItems;
            // Children and map are cleared together before rebuilding; otherwise the map could
            // still point hit tests at rows that are no longer shown.
            this.Children.Clear();
            this.itemViewMap.Clear();
            this.AddChildren();
            this.InvalidateMeasure();
        }

        internal void UpdateMoreItemView(SfToolbarItem? currentSelected, SfToolbarItem? previousSelected)
        {
            if (this.itemViewMap == null)
            {
                return;
            }

            if (currentSelected != null)
            {
                // Only the rows whose selection state changed are redrawn: the new one and the
                // previous one.
                if (this.itemViewMap.TryGetValue(currentSelected, out MoreItemView? view))
                {
                    view?.InvalidateDrawable();
                }
            }

            if (previousSelected != null)
            {
                if (this.itemViewMap.TryGetValue(previousSelected, out MoreItemView? view))
                {
                    view?.InvalidateDrawable();
                }
            }
        }

        internal void UpdateMoreItems()
        {
            if (this.itemViewMap == null)
            {
                return;
            }

            foreach (var item in this.itemViewMap)
            {
                item.Value?.InvalidateDrawable();
            }
        }

        protected override Size ArrangeContent(Rect bounds)
        {
            var xPosition = (double)bounds.X;
            var yPosition = (double)bounds.Y;

            var width = (double)bounds.Width;
            var height = (double)bounds.Height;
            // Rows are a fixed 40 high and separators 1 high, matching MeasureContent. For
            // example, item, separator, item stack at Y offsets 0, 40 and 41, ending at 81.
            double itemViewHeight = 40;
            double separatorMargin = 10;

            foreach (var view in this.Children)
            {
                if (view is MoreItemView moreItemView)
                {
                    var rect = new Rect(xPosition, yPosition, width, itemViewHeight);
                    moreItemView.Arrange(rect);
                    yPosition += itemViewHeight;
                }
                else if (view is SeparatorView separator)
                {
                    // Separators are inset 10 on each side, so a 188-wide layout gets a 168-wide
                    // line.
                    var arrangeRect = new Rect(xPosition + separatorMargin, yPosition, width - separatorMargin * 2, 1);
                    separator.Arrange(arrangeRect);
                    yPosition += 1;
                }
            }

            // The full bounds are reported regardless of how tall the stack is.
            return bounds.Size;
        }

        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            if (this.moreItems == null)
            {
                return default;
            }

            // An unbounded width falls back to 188.
            var width = !double.IsFinite(widthConstraint) ? 188 : widthConstraint;
            double height = 0;
            double itemViewHeight = 40;
            double separatorMargin = 10;

            foreach (var view in this.Children)
            {
                if (view is MoreItemView moreItemView)
                {
                    view.Measure(width, itemViewHeight);
                    height += itemViewHeight;
                }
                else if (view is SeparatorView separator)
                {
                    view.Measure(width - separatorMargin * 2, 1);
                    height += 1;
                }
            }

            // Only availableSize is capped at 300; the returned height is the full stack. For
            // example, 8 items give 320 returned, while availableSize holds 300.
            this.availableSize = new Size(width, Math.Min(height, 300));

            return new Size(availableSize.Width, height);
        }

        private void AddChildren()
        {
            if (this.moreItems == null)
            {
                return;
            }

            foreach (var view in this.moreItems)
            {
                if (view is SfToolbarItem toolbarItem)
                {
                    MoreItemView moreItemView = new MoreItemView(toolbarItem, this.toolbar);
                    // Indexer assignment means a duplicate item replaces its earlier map entry,
                    // while both views are still added as children.
                    this.itemViewMap[toolbarItem] = moreItemView;
                    // The toolbar item keeps a reference to its row view.
                    toolbarItem.MoreItemView = moreItemView;

                    this.Add(moreItemView);
                }
                else if (view is SeparatorToolbarItem separatorToolbarItem)
                {
                    SeparatorView separator = new SeparatorView(separatorToolbarItem, this.toolbar, false);
                    this.Add(separator);
                }
            }
        }

        private SfToolbarItem? GetSelectedMoreItem(Point touchPoint)
        {
            // The first map entry whose row bounds contain the point is returned; null means the
            // point hit a separator or empty space.
            foreach (var item in this.itemViewMap)
            {
                MoreItemView view = item.Value;
                if (view.Bounds.Contains(touchPoint))
                {
                    return item.Key;
                }
            }

            return null;
        }

        private void OnMoreItemClicked(SfToolbarItem? selectedItem)
        {
            if (selectedItem != null)
            {
                // The order matters. The tapped event sees the old selection, then the selection
                // is updated, both rows are redrawn, and only then does the toolbar store the new
                // item as the previous one.
                SfToolbarItem? previouslyClickedItem = this.toolbar.GetPreviousSelectedItem();
                this.toolbar.InvokeTappedEvent(selectedItem, previouslyClickedItem);
                ToolbarHelper.UpdateItemSelection(selectedItem, previouslyClickedItem, this.toolbar);
                this.UpdateMoreItemView(selectedItem, previouslyClickedItem);
                this.toolbar.UpdatePreviousSelectedItem(selectedItem);
            }

            // The popup hides after any tap, including one that hit no item.
            this.toolbar.HideMoreItemPopup();
        }
    }
}
