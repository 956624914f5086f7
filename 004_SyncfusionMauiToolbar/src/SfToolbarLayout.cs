/*
 * Hosts the views of a toolbar's items, groups them into leading, center and trailing runs by
 * their alignment, and measures and arranges them along the toolbar's orientation, mirroring
 * horizontal positions for right-to-left. Pointer and long-press input is hit-tested against item
 * bounds. The results are raised on the owning toolbar as hover, press, tap and long-press events,
 * and a tooltip is shown inside a popup. AddRemoveChildren decides which items fit a given width
 * and hands the rest back as overflow. MeasureContent stores contentSize and toolbarLayoutSize,
 * which the arrange methods read, so a measure pass must come before each arrange.
 * UpdateAvailableSize supplies the fallback size used when measure constraints are infinite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Popup;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// The `SfToolbarLayout` class that defines the range of elements
    /// that are layout based on view size.
    /// </summary>
    internal class SfToolbarLayout : SfView, ITouchListener, ILongPressGestureListener
    {
        #region Fields

        /// <summary>
        /// Copied from the toolbar at construction and in UpdateRTL. The layout's own FlowDirection
        /// is forced to LeftToRight, so any mirroring comes only from the arrange methods reading
        /// this flag.
        /// </summary>
        internal bool IsRTL;

        /// <summary>
        /// Set by a press and cleared by the release that fires the click. A release with no press
        /// before it never counts as a tap.
        /// </summary>
        private bool isPressed = false;

        /// <summary>
        /// Owning toolbar. It holds the item collections and settings, and it receives every event.
        /// Members read it null-conditionally, but the group helpers and view constructors assume
        /// it is set.
        /// </summary>
        private IToolbar? toolbar;

        /// <summary>
        /// Fallback size for infinite measure constraints. ArrangeToolbarItems also compares it
        /// with contentSize to decide whether the runs can be spread apart.
        /// </summary>
        private Size availableSize;

        /// <summary>
        /// Item that was tapped last. OnToolbarItemClicked passes it as the previous selection to
        /// the tap event and the selection update, and then replaces it.
        /// </summary>
        private SfToolbarItem? selectedToolbarItem;

        /// <summary>
        /// Total extent of the visible items plus padding and spacing along the main axis, as
        /// computed by the latest measure pass.
        /// </summary>
        private Size contentSize;

        /// <summary>
        /// Size returned by MeasureContent. When leading or trailing items exist, it is at least
        /// the full constraint, and the difference from contentSize centers the middle run.
        /// </summary>
        private Size toolbarLayoutSize;

        private SfPopup? popup;

        /// <summary>
        /// Item whose tooltip is currently shown. UpdatePopup ignores repeat requests for the same
        /// item until a null call resets this field.
        /// </summary>
        private SfToolbarItem? previousToolbarItem;

        /// <summary>
        /// Item that was under the pointer on the previous touch event. Comparing it with the newly
        /// hit item yields the Entered and Exited transitions.
        /// </summary>
        private SfToolbarItem? hoverToolbarItem;

        private SfTooltip? tooltip;

        private Label? tooltipView;

        /// <summary>
        /// Taken from the toolbar once. MeasureContent adds the full amount along the main axis,
        /// and the arrange methods inset half of it at the start edge (and at the end edge for
        /// trailing items).
        /// </summary>
        private double defaultPadding;

        #endregion

        #region Constructor

        /// <summary>
        /// The tooltip label is created before the tooltip because the tooltip is built around it,
        /// and the popup is built around the tooltip. Children are added from the toolbar's items
        /// before any of these exist. The layout itself does no drawing.
        /// </summary>
        internal SfToolbarLayout(IToolbar c)
        {
            this.toolbar = c;
            this.defaultPadding = c.DefaultPadding;
            this.AddTouchListener(this);
            this.AddGestureListener(this);
            this.AddChildren();
            this.tooltipView = ToolbarHelper.InitializeToolTipView(this.tooltipView, c);
            this.tooltip = new SfTooltip();
            this.tooltip = ToolbarHelper.InitializeTooltip(this.tooltip, this.tooltipView, c);
            this.popup = new SfPopup();
            this.popup = ToolbarHelper.InitializePopup(this.popup, this.tooltip, c);
            this.FlowDirection = FlowDirection.LeftToRight;
            this.IsRTL = c.IsRTL;
            this.DrawingOrder = DrawingOrder.NoDraw;
        }

        #endregion

        #region ITouchListener

        /// <summary>
        /// Hit-tests the pointer and turns raw pointer actions into item transitions. Moving from
        /// empty space onto item A raises Entered for A, moving within A raises Moved, and leaving
        /// A raises Exited for A. The middle branch reports the stored item rather than the one
        /// just hit, so moving straight from A onto a neighbour keeps reporting A until the pointer
        /// leaves all items.
        /// </summary>
        void ITouchListener.OnTouch(Syncfusion.Maui.Core.Internals.PointerEventArgs e)
        {
            var hoverToolbarItem = this.GetSelectedToolbarItem(e.TouchPoint);
            // Numeric cast of the raw action. It is forwarded unchanged only in the disabled-item
            // branch; the other branches set their own value.
            ToolbarItemPointerActions pointerAction = (ToolbarItemPointerActions)e.Action;
            var view = ToolbarHelper.GetView(hoverToolbarItem);
            // Over a disabled item, the tooltip is hidden, hover tracking is reset and the event
            // carries a null item. The rest of the method, including press tracking, is skipped.
            if (view != null && !view.IsEnabled)
            {
                this.UpdatePopup(null);
                this.hoverToolbarItem = null;
                this.toolbar?.InvokeTouchEvent(this.hoverToolbarItem, pointerAction);
                return;
            }

            if (this.hoverToolbarItem == null && hoverToolbarItem != null)
            {
                this.hoverToolbarItem = hoverToolbarItem;
                pointerAction = ToolbarItemPointerActions.Entered;
                this.toolbar?.InvokeTouchEvent(this.hoverToolbarItem, pointerAction);
            }
            else if (this.hoverToolbarItem != null && hoverToolbarItem == null)
            {
                // The Exited event is raised with the item that was left. The field is then cleared.
                pointerAction = ToolbarItemPointerActions.Exited;
                this.toolbar?.InvokeTouchEvent(this.hoverToolbarItem, pointerAction);
                this.hoverToolbarItem = null;
            }
            else if (hoverToolbarItem != null && this.hoverToolbarItem != null)
            {
                if (e.Action == PointerActions.Exited || e.Action == PointerActions.Released)
                {
                    pointerAction = ToolbarItemPointerActions.Released;
                    this.toolbar?.InvokeTouchEvent(this.hoverToolbarItem, pointerAction);
                }
                else if (e.Action == PointerActions.Pressed)
                {
                    pointerAction = ToolbarItemPointerActions.Pressed;
                    this.toolbar?.InvokeTouchEvent(this.hoverToolbarItem, pointerAction);
                }
                else if (e.Action == PointerActions.Moved)
                {
                    pointerAction = ToolbarItemPointerActions.Moved;
                    this.toolbar?.InvokeTouchEvent(this.hoverToolbarItem, pointerAction);
                }
            }

            // Press tracking is separate from hover. A tap fires on release for whichever item is
            // under the pointer at that moment, which may differ from the item that was pressed.
            if (e.Action == PointerActions.Pressed)
            {
                this.isPressed = true;
            }

            // Every release hides the tooltip and clears hover. A release over empty space first
            // raises Exited, and then passes a null item to OnToolbarItemClicked, which ignores
            // it.
            if (e.Action == PointerActions.Released)
            {
                if (this.isPressed)
                {
                    this.OnToolbarItemClicked(hoverToolbarItem);
                    this.isPressed = false;
                }

                this.UpdatePopup(null);
                this.hoverToolbarItem = null;
            }
        }

        #endregion

        #region ILongPressGestureListener

        /// <summary>
        /// Disabled items are ignored entirely. The long-press event is raised only when the hit
        /// item has a custom or default view. Afterwards, the item's tooltip is shown through
        /// UpdatePopup.
        /// </summary>
        void ILongPressGestureListener.OnLongPress(LongPressEventArgs e)
        {
            var longpressedToolbarItem = this.GetSelectedToolbarItem(e.TouchPoint);
            var view = ToolbarHelper.GetView(longpressedToolbarItem);
            if (view != null && !view.IsEnabled)
            {
                return;
            }

            if (longpressedToolbarItem?.View != null || longpressedToolbarItem?.DefaultView != null)
            {
                this.toolbar?.InvokeLongPressEvent(longpressedToolbarItem);
            }


            if (longpressedToolbarItem != null)
            {
                this.UpdatePopup(longpressedToolbarItem);
            }
        }

        #endregion

        #region ToolbarLayout

        /// <summary>
        /// Rebuilds everything from the toolbar's ToolbarItems. The group collections and children
        /// are cleared and then re-split, so they reflect the current order and alignment, and the
        /// next measure recomputes the sizes.
        /// </summary>
        internal void UpdateLayout()
        {
            this.RemoveChildren();
            this.AddChildren();
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Links the parent view to the toolbar's scroll view, but only while that parent has no
        /// parent of its own. An existing link is never replaced.
        /// </summary>
        internal void SetParentToScrollView()
        {
            if (this is View view)
            {
                var parent = view.Parent as View;
                if (parent != null && parent.Parent == null && this.toolbar?.ScrollView != null)
                {
                    parent.Parent = this.toolbar.ScrollView;
                }
            }
        }

        internal void InvalidateLayoutMeasure()
        {
            this.InvalidateMeasure();
        }

        internal void UpdateAvailableSize(Size availableSize)
        {
            this.availableSize = availableSize;
        }

        internal Size GetContentSize()
        {
            return this.toolbarLayoutSize;
        }

        /// <summary>
        /// Deselects the first selected default item view, then removes the tracked item from the
        /// toolbar's SelectedItems and raises the change event. selectedToolbarItem itself stays
        /// set.
        /// </summary>
        internal void ClearSelection()
        {
            var item = this.Children.OfType<DefaultToolbarItemView>().FirstOrDefault(x => x.IsSelected);
            item?.ClearSelection();

            if (this.selectedToolbarItem != null)
            {
                var previousSelectedItems = this.toolbar?.SelectedItems;
                this.toolbar?.SelectedItems?.Remove(this.selectedToolbarItem);
                this.toolbar?.InvokeSelectionChangedEvent(previousSelectedItems, this.toolbar?.SelectedItems);
            }
        }

        /// <summary>
        /// Greedily keeps items while their accumulated size fits. It starts from a 20-unit margin
        /// and uses each view's DesiredSize from the last measure. For example, with a limit of
        /// 300, an overflow button of 40, no spacing and items of 100, 100, 50 and 50, the totals
        /// are 120, 220 and 270. The third item overflows because 270 + 40 &gt; 300 and it is not
        /// last, and everything after it overflows too. Returns true when any view was added to or
        /// removed from the children.
        /// </summary>
        internal bool AddRemoveChildren(double currentOverflowWidth, double overflowButtonWidth, out List<BaseToolbarItem> overFlowedChildren)
        {
            var hasMoreItems = false;

            // Accouts ToolbarSize
            var margin = 20d;
            var currentItemWidth = 0d + margin;

            // Accounts ItemSpacing
            var space = Math.Max(0, (double)(this.toolbar?.ItemSpacing ?? 0));

            // If overflow menu had been added, no more items should be rendered in the toolbar
            var hasOverflowed = false;
            overFlowedChildren = [];
            var isHorizontal = this.toolbar?.Orientation == ToolbarOrientation.Horizontal;
            // Only items whose view is currently visible take part, so hidden items neither
            // consume width nor appear in the overflow list.
            var toolbarItems = this.toolbar?.ToolbarItems?.Where(x =>
                (x is SfToolbarItem item && (item.View?.IsVisible == true || item.DefaultView?.IsVisible == true)) ||
                (x is SeparatorToolbarItem separator && separator.DefaultView?.IsVisible == true))
                .ToList();

            if (toolbarItems == null)
            {
                return false;
            }

            var toolbarItemsCount = toolbarItems.Count();
            for (int i = 0; i < toolbarItemsCount; i++)
            {
                var item = toolbarItems.ElementAt(i);
                var sfToolbarItem = item as SfToolbarItem;
                var itemView = sfToolbarItem != null ? ToolbarHelper.GetView(sfToolbarItem) : (item as SeparatorToolbarItem)?.DefaultView;
                if (itemView == null)
                    continue;

                // Accumulation stops once overflow starts. Spacing is added only after an item
                // that was kept.
                if (!hasOverflowed && itemView.IsVisible)
                    currentItemWidth += isHorizontal ? itemView.DesiredSize.Width : itemView.DesiredSize.Height;
                // The overflow-button allowance is skipped for the last item. A final item that
                // fits on its own stays in the toolbar because no button would be needed.
                if (hasOverflowed || currentItemWidth > currentOverflowWidth ||
                    (currentItemWidth + overflowButtonWidth > currentOverflowWidth && i < toolbarItemsCount - 1))
                {
                    hasOverflowed = true;
                    if (this.Children.Contains(itemView))
                    {
                        hasMoreItems = true;
                        this.Remove(itemView);
                    }
                    overFlowedChildren.Add(item);
                }
                else
                {
                    if (!this.Children.Contains(itemView))
                    {
                        hasMoreItems = true;
                        // A view can have only one parent, so it is detached from whatever layout
                        // currently holds it before being added here.
                        if (itemView.Parent != null && itemView.Parent is Microsoft.Maui.ILayout parent)
                        {
                            parent.Remove(itemView);
                        }
                        this.Add(itemView);
                    }

                    currentItemWidth += space;
                }
            }

            return hasMoreItems;
        }

        /// <summary>
        /// Teardown. It unregisters input, closes the popup and hides the tooltip, and drops every
        /// cached reference and child. Once the popup and tooltip are null, UpdatePopup does
        /// nothing.
        /// </summary>
        internal void ClearLayoutChildren()
        {
            this.RemoveTouchListener(this);
            this.RemoveGestureListener(this);

            if (this.popup != null)
            {
                this.popup.IsOpen = false;
                // The popup's content template is replaced with an empty one before the popup
                // reference is dropped.
                this.popup.ContentTemplate = new DataTemplate();
                this.popup = null;
            }

            if (this.tooltip != null)
            {
                this.tooltip.Hide(false);
                this.tooltip = null;
            }

            if (this.tooltipView != null)
            {
                this.tooltipView = null;
            }

            this.selectedToolbarItem = null;
            this.previousToolbarItem = null;
            this.hoverToolbarItem = null;
            this.RemoveChildren();
        }

        /// <summary>
        /// Applies item collection changes incrementally. Only Add and Remove are handled; any
        /// other action leaves the children unchanged.
        /// </summary>
        internal void UpdateCollectionChange(
            NotifyCollectionChangedAction action,
            IList? newItems,
            IList? oldItems,
            bool isLeadingOrCenter,
            bool isTrailing,
            bool hasMoreItems)
        {
            if (action == NotifyCollectionChangedAction.Add)
            {
                var itemsToAdd = newItems?.OfType<BaseToolbarItem>().ToList();

                if (itemsToAdd == null)
                    return;

                // When groups exist or items overflowed, the views that should follow the new
                // items are removed and re-added after them, so the new items are ordered before
                // those views in the children list.
                if (this.HasLeadingOrTrailingItems() | hasMoreItems)
                {
                    // For leading or center additions, the views to re-add are all items except
                    // the new ones (ToolbarItems plus TrailingItems). Otherwise only the trailing
                    // items are re-added.
                    var trailingItems = isLeadingOrCenter
                        ? this.toolbar?.ToolbarItems?.OfType<BaseToolbarItem>().Concat(this.toolbar?.TrailingItems ?? Enumerable.Empty<BaseToolbarItem>()).Except(itemsToAdd)
                        : this.toolbar?.TrailingItems;

                    if (trailingItems != null)
                    {
                        this.RemoveLayoutChildren(trailingItems);
                        this.AddLayoutChildren(itemsToAdd);
                        this.AddLayoutChildren(trailingItems);
                    }
                    else
                    {
                        this.AddLayoutChildren(itemsToAdd);
                    }
                }
                else
                {
                    this.AddLayoutChildren(itemsToAdd);
                }
            }
            else if (action == NotifyCollectionChangedAction.Remove)
            {
                var itemsToRemove = oldItems?.OfType<BaseToolbarItem>().ToList();

                if (itemsToRemove == null)
                    return;

                // Only views are removed; the leading, center and trailing collections keep their
                // entries.
                this.RemoveLayoutChildren(itemsToRemove);
            }
        }

        /// <summary>
        /// A null item hides the tooltip, closes the popup and forgets the previous item, so the
        /// same item can show its tooltip again later. A non-null item is shown only if it differs
        /// from the last one, has a default view, and the popup still exists.
        /// </summary>
        internal void UpdatePopup(SfToolbarItem? sfToolbarItem)
        {
            if (sfToolbarItem == null && this.tooltip != null && this.popup != null)
            {
                this.tooltip.Hide(false);
                this.popup.IsOpen = false;
                this.previousToolbarItem = null;
            }
            else if (sfToolbarItem != null && sfToolbarItem != this.previousToolbarItem && sfToolbarItem.DefaultView != null && this.popup != null)
            {
                this.previousToolbarItem = sfToolbarItem;
                var toolbarItemView = ToolbarHelper.GetView(sfToolbarItem);
                if (toolbarItemView != null && this.tooltipView != null && this.tooltip != null)
                {
                    // Position, colours and fonts are copied from the toolbar's tooltip settings
                    // on every show, so setting changes apply the next time a tooltip opens. Size
                    // 14 and auto-scaling are fallbacks for a missing toolbar.
                    this.tooltip.Position = ToolbarHelper.GetTooltipPosition(this.toolbar);
                    this.tooltip.Background = this.toolbar?.ToolTipSettings.Background;
                    this.tooltipView.TextColor = this.toolbar?.ToolTipSettings.TextStyle.TextColor;
                    this.tooltipView.FontSize = this.toolbar?.ToolTipSettings.TextStyle.FontSize ?? 14;
                    this.tooltipView.FontFamily = this.toolbar?.ToolTipSettings.TextStyle.FontFamily;
                    this.tooltipView.FontAttributes = this.toolbar?.ToolTipSettings.TextStyle.FontAttributes ?? FontAttributes.None;
                    this.tooltipView.FontAutoScalingEnabled = this.toolbar?.ToolTipSettings.TextStyle.FontAutoScalingEnabled ?? true;
                    // An empty or null tooltip text falls back to the item's Text.
                    var toolTipText = string.IsNullOrEmpty(sfToolbarItem.ToolTipText) ? sfToolbarItem.Text : sfToolbarItem.ToolTipText;
                    this.tooltipView.Text = toolTipText;
                    ToolbarHelper.ShowTooltip(toolTipText!, this.tooltip, this.popup, toolbarItemView, this.toolbar);
                }
            }
        }

        /// <summary>
        /// Lets the toolbar read and replace the tracked selection that the next tap reports as
        /// previous.
        /// </summary>
        internal SfToolbarItem? GetPreviousSelectedItem()
        {
            return this.selectedToolbarItem;
        }

        internal void UpdatePreviousSelectedItem(SfToolbarItem? toolbarItem)
        {
            this.selectedToolbarItem = toolbarItem;
        }

        /// <summary>
        /// Re-reads the direction and lets each default item view reposition its text and icon.
        /// This method does not invalidate the layout; positions change on the next arrange.
        /// </summary>
        internal void UpdateRTL()
        {
            this.IsRTL = this.toolbar?.IsRTL == true;
            foreach (var item in this.Children)
            {
                if (item is DefaultToolbarItemView defaultItem)
                {
                    defaultItem.UpdateTextAndIconPosition();
                }
            }
        }

        internal void InvalidateLayout()
        {
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Runs a measure and an arrange directly at the current size, outside the normal layout
        /// pass.
        /// </summary>
        internal void MeasureToolbarLayout()
        {
            this.MeasureContent(this.Width, this.Height);
            this.ArrangeContent(new Rect(0, 0, this.Width, this.Height));
        }

        /// <summary>
        /// Measures each visible child along the main axis and sums the results, while the cross
        /// axis takes the largest child or the full constraint. Horizontal example: padding 10,
        /// spacing 5, widths 40 and 60, no groups. The sum is 10 + 45 + 65 = 120, and the trailing
        /// gap is removed to give 115. With a leading or trailing group and a full width of 400,
        /// contentSize is 120 and the returned size is 400.
        /// </summary>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            var children = this.Children;
            if (children.Count == 0)
            {
                return new Size(0, 0);
            }

            var isHorizontal = this.toolbar?.Orientation == ToolbarOrientation.Horizontal;
            // Infinite constraints, such as inside a scroll view, fall back to the size last given
            // to UpdateAvailableSize.
            var fullWidth = double.IsFinite(widthConstraint) ? widthConstraint : this.availableSize.Width;
            var fullHeight = double.IsFinite(heightConstraint) ? heightConstraint : this.availableSize.Height;
            double maxWidth = 0;
            double maxHeight = 0;

            // Initialize Size
            var margin = this.defaultPadding;
            maxWidth = isHorizontal ? maxWidth + margin : maxWidth;
            maxHeight = !isHorizontal ? maxHeight + margin : maxHeight;
            // Negative spacing or a missing toolbar contributes no gap between items.
            var gap = this.toolbar?.ItemSpacing >= 0 ? this.toolbar.ItemSpacing : 0;
            if (isHorizontal)
            {
                maxHeight = fullHeight;
            }
            else
            {
                maxWidth = fullWidth;
            }

            foreach (var child in children)
            {
                if (child is not View childView || !childView.IsVisible)
                {
                    continue;
                }

                if (isHorizontal)
                {
                    // Children with an explicit size request are measured at that size; the others
                    // get the whole constraint.
                    double childWidth = childView.WidthRequest >= 0 ? childView.WidthRequest : fullWidth;
                    var measuredSize = child.Measure(childWidth, fullHeight);

                    if (maxHeight < measuredSize.Height)
                    {
                        maxHeight = measuredSize.Height;
                    }

                    maxWidth += measuredSize.Width + gap;
                }
                else
                {
                    double childHeight = childView.HeightRequest >= 0 ? childView.HeightRequest : fullHeight;
                    var measuredSize = child.Measure(fullWidth, childHeight);

                    if (maxWidth < measuredSize.Width)
                    {
                        maxWidth = measuredSize.Width;
                    }

                    maxHeight += measuredSize.Height + gap;
                }
            }

            // Without groups, the gap after the last item is removed. Negative item spacing makes
            // the layout claim the full constraint, because ArrangeDefaultLayoutItems then divides
            // that space evenly among the items.
            if (!this.HasLeadingOrTrailingItems())
            {
                (maxWidth, maxHeight) = isHorizontal
                    ? (maxWidth - gap, maxHeight)
                    : (maxWidth, maxHeight - gap);
                this.contentSize = this.toolbar?.ItemSpacing >= 0 ? new Size(maxWidth, maxHeight) : new Size(fullWidth, fullHeight);
                this.toolbarLayoutSize = this.contentSize;
                return this.contentSize;
            }

            this.contentSize = new Size(maxWidth, maxHeight);
            // With groups, the layout is at least the full constraint so leading and trailing runs
            // can sit at opposite edges. contentSize keeps the summed extent for centering.
            this.toolbarLayoutSize = new Size(Math.Max(fullWidth, maxWidth), Math.Max(fullHeight, maxHeight));

            return this.toolbarLayoutSize;
        }

        /// <summary>
        /// Returns the given bounds unchanged; the children are positioned as a side effect.
        /// </summary>
        protected override Size ArrangeContent(Rect bounds)
        {
            this.ArrangeToolbarItems(bounds);
            return bounds.Size;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The split runs first, so children are added in group order (leading, center, trailing)
        /// rather than in the original ToolbarItems order.
        /// </summary>
        private void AddChildren()
        {
            if (this.toolbar?.ToolbarItems != null)
            {
                this.SplitItemsByPlacement(this.toolbar.ToolbarItems);
            }

            if (this.toolbar?.LeadingItems != null)
            {
                this.AddLayoutChildren(this.toolbar.LeadingItems);
            }

            if (this.toolbar?.CenterItems != null)
            {
                this.AddLayoutChildren(this.toolbar.CenterItems);
            }

            if (this.toolbar?.TrailingItems != null)
            {
                this.AddLayoutChildren(this.toolbar.TrailingItems);
            }
        }

        /// <summary>
        /// Also empties the toolbar's group collections, so AddChildren must follow to repopulate
        /// them.
        /// </summary>
        private void RemoveChildren()
        {
            this.toolbar?.LeadingItems?.Clear();
            this.toolbar?.CenterItems?.Clear();
            this.toolbar?.TrailingItems?.Clear();
            this.Children.Clear();
        }

        /// <summary>
        /// Creates or reuses the view for each item and adds it to the children. Label, Image and
        /// ProgressBar custom views are wrapped in a CustomToolbarItemView, which becomes the
        /// item's DefaultView. Other custom views are added as they are. An item with no custom
        /// view gets a new DefaultToolbarItemView every time, replacing any earlier one.
        /// </summary>
        private void AddLayoutChildren(IEnumerable<BaseToolbarItem?> toolbarItems)
        {
            foreach (var baseItem in toolbarItems)
            {
                if (baseItem is SfToolbarItem sfItem)
                {
                    if (sfItem.View != null)
                    {
                        if (!this.Children.Contains(sfItem.View))
                        {
                            if (sfItem.View is Label labelView)
                            {
                                // Accessibility is configured only the first time a label is added
                                // here, because the surrounding check skips views that are already
                                // children.
                                ToolbarHelper.ConfigureLabelAccessibility(labelView);
                            }

                            if (sfItem.View is Label || sfItem.View is Image || sfItem.View is Microsoft.Maui.Controls.ProgressBar)
                            {
                                var layoutItem = new CustomToolbarItemView(sfItem, this.toolbar!);
                                sfItem.DefaultView = layoutItem;
                                this.Add(sfItem.DefaultView);
                            }
                            else
                            {
                                this.Add(sfItem.View);
                            }
                        }
                    }
                    else
                    {
                        sfItem.DefaultView = new DefaultToolbarItemView(sfItem, this.toolbar!);
                        this.Add(sfItem.DefaultView);
                    }
                }
                else if (baseItem is SeparatorToolbarItem separatorView)
                {
                    // Separators keep their view across calls and create one only when none
                    // exists.
                    if (separatorView.DefaultView != null)
                    {
                        if (!this.Children.Contains(separatorView.DefaultView))
                        {
                            this.Add(separatorView.DefaultView);
                        }
                    }
                    else
                    {
                        separatorView.DefaultView = new SeparatorView(separatorView, this.toolbar!, true);
                        this.Add(separatorView.DefaultView);
                    }
                }
            }
        }

        /// <summary>
        /// Appends each item to the group for its alignment, creating the group collection on first
        /// use. An item whose alignment is none of Start, Center or End joins no group.
        /// </summary>
        private void SplitItemsByPlacement(IEnumerable<BaseToolbarItem> baseToolbarItems)
        {
            foreach (var baseItem in baseToolbarItems)
            {
                // This type test also skips null entries in the sequence.
                if (baseItem is BaseToolbarItem toolbarItem)
                {
                    if (toolbarItem.Alignment == ToolbarItemAlignment.Start)
                    {
                        this.toolbar!.LeadingItems ??= new ObservableCollection<BaseToolbarItem>();
                        this.toolbar.LeadingItems.Add(toolbarItem);
                    }
                    else if (toolbarItem.Alignment == ToolbarItemAlignment.Center)
                    {
                        this.toolbar!.CenterItems ??= new ObservableCollection<BaseToolbarItem>();
                        this.toolbar.CenterItems.Add(toolbarItem);
                    }
                    else if (toolbarItem.Alignment == ToolbarItemAlignment.End)
                    {
                        this.toolbar!.TrailingItems ??= new ObservableCollection<BaseToolbarItem>();
                        this.toolbar.TrailingItems.Add(toolbarItem);
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the views that are currently children; the items themselves are left in
        /// their collections.
        /// </summary>
        private void RemoveLayoutChildren(IEnumerable<BaseToolbarItem> toolbarItems)
        {
            foreach (var item in toolbarItems)
            {
                if (item is SfToolbarItem sfItem)
                {
                    var itemView = ToolbarHelper.GetView(sfItem);
                    if (itemView != null && this.Children.Contains(itemView))
                    {
                        this.Remove(itemView);
                    }
                }
                else if (item is SeparatorToolbarItem separatorItem)
                {
                    if (separatorItem.DefaultView != null && this.Children.Contains(separatorItem.DefaultView))
                    {
                        this.Remove(separatorItem.DefaultView);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses between a single sequential run and separate runs. The sequential run is used
        /// when there is no leading or trailing group, or when the measured content fills the
        /// available size along the main axis. Otherwise leading items are pinned at the start,
        /// trailing items at the end, and center items are placed between them.
        /// </summary>
        private void ArrangeToolbarItems(Rect bounds)
        {
            var space = Math.Max(0, (double)(this.toolbar?.ItemSpacing ?? 0));
            var isHorizontal = this.toolbar?.Orientation == ToolbarOrientation.Horizontal;
            var xPos = this.IsRTL && isHorizontal ? bounds.Width : bounds.X;
            var yPos = bounds.Y;
            if (!this.HasLeadingOrTrailingItems() || (isHorizontal && this.contentSize.Width >= this.availableSize.Width) || (!isHorizontal && this.contentSize.Height >= this.availableSize.Height))
            {
                this.ArrangeDefaultLayoutItems(bounds, xPos, yPos, space, isHorizontal);
            }
            else
            {
                double leadingWidth = 0, trailingWidth = 0;
                if (this.toolbar?.LeadingItems != null)
                {
                    leadingWidth = this.ArrangeLeadingItems(bounds, space, isHorizontal);
                }

                if (this.toolbar?.TrailingItems != null)
                {
                    trailingWidth = this.ArrangeTrailingItems(bounds, space, isHorizontal);
                }

                this.ArrangeCenterItems(bounds, xPos, yPos, space, isHorizontal, leadingWidth, trailingWidth);
            }
        }

        /// <summary>
        /// Places one group's visible items back to back along the main axis, each spanning the
        /// full cross axis. The positions are passed by reference so the next group continues where
        /// this one ended. With negative spacing, every item and separator takes the shared size
        /// itemSpacing, and space is 0.
        /// </summary>
        private void ArrangeToolBarLayoutItems(ObservableCollection<BaseToolbarItem> toolbarItems, ref Rect bounds, ref double xPos, ref double yPos, double space, bool isHorizontal, bool isItemSpacingNegative, double itemSpacing)
        {
            foreach(var baseItem in toolbarItems)
            {
                if (baseItem is SfToolbarItem item)
                {
                    var itemView = ToolbarHelper.GetView(item);
                    var child = this.Children.FirstOrDefault(x => x == itemView);

                    if (child == null || itemView == null || !itemView.IsVisible)
                        continue;

                    if (isHorizontal)
                    {
                        var itemWidth = isItemSpacingNegative ? itemSpacing : (double)itemView.DesiredSize.Width;
                        var itemHeight = (double)itemView.DesiredSize.Height;
                        if (this.IsRTL)
                        {
                            // In right-to-left, the cursor moves left before each arrange. The
                            // group's first item gets no spacing before it, so it sits flush with
                            // the starting edge.
                            xPos -= itemWidth + (baseItem == toolbarItems[0] ? 0 : space);
                            child.Arrange(new Rect(xPos, yPos, itemWidth, bounds.Height));
                        }
                        else
                        {
                            child.Arrange(new Rect(xPos, yPos, itemWidth, bounds.Height));
                            xPos += itemWidth + space;
                        }
                    }
                    else
                    {
                        var itemHeight = isItemSpacingNegative ? itemSpacing : (double)itemView.DesiredSize.Height;
                        child.Arrange(new Rect(xPos, yPos, bounds.Width, itemHeight));
                        yPos += itemHeight + space;
                    }
                }
                else if (baseItem is SeparatorToolbarItem separatorToolbarItem)
                {
                    var child = this.Children.FirstOrDefault(x => x == separatorToolbarItem.DefaultView);

                    if (child == null || separatorToolbarItem.DefaultView == null || !separatorToolbarItem.DefaultView.IsVisible)
                        continue;

                    if (isHorizontal)
                    {
                        var separatorWidth = isItemSpacingNegative ? itemSpacing : (double)separatorToolbarItem.DefaultView.DesiredSize.Width;
                        var separatorHeight = (double)separatorToolbarItem.DefaultView.DesiredSize.Height;
                        if (this.IsRTL)
                        {
                            // Separators always subtract spacing in right-to-left, including when
                            // a separator is first in its group.
                            xPos -= separatorWidth + space;
                            child.Arrange(new Rect(xPos, yPos, separatorWidth, bounds.Height));
                        }
                        else
                        {
                            child.Arrange(new Rect(xPos, yPos, separatorWidth, bounds.Height));
                            xPos += separatorWidth + space;
                        }
                    }
                    else
                    {
                        var separatorHeight = isItemSpacingNegative ? itemSpacing : (double)separatorToolbarItem.DefaultView.DesiredSize.Height;
                        child.Arrange(new Rect(xPos, yPos, bounds.Width, separatorHeight));
                        yPos += separatorHeight + space;
                    }
                }
            }
        }

        /// <summary>
        /// Sequential arrangement of all groups in order. It starts half the padding in from the
        /// leading edge; in right-to-left this is the right edge, which is why xPos arrives as the
        /// width.
        /// </summary>
        private void ArrangeDefaultLayoutItems(Rect bounds, double xPos, double yPos, double space, bool isHorizontal)
        {
            var isItemSpacingNegative = this.toolbar?.ItemSpacing < 0;
            var itemSpacing = 0.0;
            var margin = this.defaultPadding;
            xPos = this.IsRTL && isHorizontal ? (bounds.Width >= 0 && isHorizontal ? xPos - (margin / 2) : xPos) : (bounds.X >= 0 && isHorizontal ? xPos + (margin / 2) : xPos);
            yPos = bounds.Y >= 0 && !isHorizontal ? yPos + (margin / 2) : yPos;
            // Negative spacing divides the extent evenly among visible items, after reserving 10
            // units per visible separator. For example, a width of 400 with 2 separators and 3
            // items gives (400 - 20) / 3 ≈ 126.7 each.
            if (isItemSpacingNegative)
            {
                var toolBarItemCount = this.toolbar?.ToolbarItems?.OfType<SfToolbarItem>().Count(x => (x.View?.IsVisible == true || x.DefaultView?.IsVisible == true));
                var separatorToolbarItemCount = this.toolbar?.ToolbarItems?.OfType<SeparatorToolbarItem>().Count(y => y.DefaultView?.IsVisible == true);
                if (isHorizontal)
                {
                    double totalWidth = bounds.Width - ((separatorToolbarItemCount ?? 0) * 10);
                    itemSpacing = totalWidth / (toolBarItemCount ?? 0);
                }
                else
                {
                    double totalHeight = bounds.Height - ((separatorToolbarItemCount ?? 0) * 10);
                    itemSpacing = totalHeight / (toolBarItemCount ?? 0);
                }
            }

            if (this.toolbar?.LeadingItems != null)
            {
                this.ArrangeToolBarLayoutItems(this.toolbar.LeadingItems, ref bounds, ref xPos, ref yPos, space, isHorizontal, isItemSpacingNegative, itemSpacing);
            }

            if (this.toolbar?.CenterItems != null)
            {
                this.ArrangeToolBarLayoutItems(this.toolbar.CenterItems, ref bounds, ref xPos, ref yPos, space, isHorizontal, isItemSpacingNegative, itemSpacing);
            }

            if (this.toolbar?.TrailingItems != null)
            {
                this.ArrangeToolBarLayoutItems(this.toolbar.TrailingItems, ref bounds, ref xPos, ref yPos, space, isHorizontal, isItemSpacingNegative, itemSpacing);
            }
        }

        /// <summary>
        /// Places leading items from the start edge and returns where the run ends. Example:
        /// padding 10, spacing 5, widths 40 and 60. The items land at 5 and 50, and the method
        /// returns 115, which includes the spacing after the last item. In right-to-left it starts
        /// at the width minus 5 and returns the left edge of the run. In vertical layouts the same
        /// cursor is a y position.
        /// </summary>
        private double ArrangeLeadingItems(Rect bounds, double space, bool isHorizontal)
        {
            if (this.toolbar!.LeadingItems == null)
            {
                return 0;
            }

            var linearMargin = this.defaultPadding;
            double leftPadding = 0;
            var xPos = this.IsRTL && isHorizontal ? bounds.Width : bounds.X;
            leftPadding = this.IsRTL && isHorizontal ? xPos - (leftPadding + (linearMargin / 2)) : (leftPadding + (linearMargin / 2));
            var yPos = bounds.Y;
            foreach (var baseItem in this.toolbar.LeadingItems)
            {
                var itemView = baseItem is SfToolbarItem sfItem ? ToolbarHelper.GetView(sfItem) : (baseItem as SeparatorToolbarItem)?.DefaultView;
                if (itemView == null || !itemView.IsVisible)
                    continue;

                var child = this.Children.FirstOrDefault(x => x == itemView);
                if (child == null)
                {
                    continue;
                }

                if (isHorizontal)
                {
                    var width = (double)itemView.DesiredSize.Width;
                    if (this.IsRTL)
                    {
                        leftPadding -= width + (baseItem == this.toolbar.LeadingItems[0] ? 0 : space);
                        child.Arrange(new Rect(leftPadding, yPos, width, bounds.Height));
                    }
                    else
                    {
                        child.Arrange(new Rect(leftPadding, yPos, width, bounds.Height));
                        leftPadding += width + space;
                    }
                }
                else
                {
                    var height = (double)itemView.DesiredSize.Height;
                    child.Arrange(new Rect(xPos, leftPadding, bounds.Width, height));
                    leftPadding += height + space;
                }
            }

            return leftPadding;
        }

        /// <summary>
        /// Walks trailing items backwards from the end edge and returns the size consumed. Example:
        /// width 400, padding 10, spacing 5, trailing widths 30 and 20. The cursor starts at 395,
        /// the 20-wide item goes at 370 and the 30-wide item at 335, and the method returns 60. In
        /// right-to-left the items are placed forwards from half the padding and the return value
        /// is negative.
        /// </summary>
        private double ArrangeTrailingItems(Rect bounds, double space, bool isHorizontal)
        {
            if (this.toolbar!.TrailingItems == null)
            {
                return 0;
            }

            double rightPadding = 0;
            var linearMargin = this.defaultPadding;
            var xPos = this.IsRTL ? (bounds.X >= 0 && isHorizontal ? bounds.X + (linearMargin / 2) : bounds.X) : (bounds.Width >= 0 && isHorizontal ? bounds.Width - (linearMargin / 2) : bounds.Width);
            var yPos = bounds.Height >= 0 && !isHorizontal ? bounds.Height - (linearMargin / 2) : bounds.Height;
            for (int i = this.toolbar.TrailingItems.Count - 1; i >= 0; i--)
            {
                var baseItem = this.toolbar.TrailingItems[i];
                var itemView = baseItem is SfToolbarItem sfItem ? ToolbarHelper.GetView(sfItem) : (baseItem as SeparatorToolbarItem)?.DefaultView;
                if (itemView == null || !itemView.IsVisible)
                    continue;

                var child = this.Children.FirstOrDefault(x => x == itemView);
                if (child == null)
                {
                    continue;
                }

                if (isHorizontal)
                {
                    var width = (double)itemView.DesiredSize.Width;
                    if (this.IsRTL)
                    {
                        child.Arrange(new Rect(xPos, bounds.Y, width, bounds.Height));
                        xPos += width + space;
                        rightPadding -= width + space;
                    }
                    else
                    {
                        xPos -= width + space;
                        child.Arrange(new Rect(xPos, bounds.Y, width, bounds.Height));
                        rightPadding += width + space;
                    }
                }
                else
                {
                    var height = (double)itemView.DesiredSize.Height;
                    yPos -= height + space;
                    child.Arrange(new Rect(bounds.X, yPos, bounds.Width, height));
                    rightPadding += height + space;
                }
            }

            return rightPadding;
        }

        /// <summary>
        /// Centers the middle run by offsetting it from the end of the leading run by half the
        /// unused space. For example, with a layout width of 400, content of 250 and leading items
        /// ending at 115, center items start at 115 + 75 = 190. In right-to-left the offset is
        /// subtracted and items are placed leftwards.
        /// </summary>
        private void ArrangeCenterItems(Rect bounds, double xPos, double yPos, double space, bool isHorizontal, double leadingWidth, double trailingWidth)
        {
            if (isHorizontal)
            {
                var availableWidth = bounds.Width - (trailingWidth + leadingWidth);
                var remainingWidth = this.toolbarLayoutSize.Width - this.contentSize.Width;
                xPos = this.IsRTL ? leadingWidth - (remainingWidth / 2) : leadingWidth + (remainingWidth / 2);
            }
            else
            {
                var availableHeight = bounds.Height - (trailingWidth + leadingWidth);
                var remainingHeight = this.toolbarLayoutSize.Height - this.contentSize.Height;
                yPos = leadingWidth + (remainingHeight / 2);
            }

            if (this.toolbar?.CenterItems != null)
            {
                foreach (var baseItem in this.toolbar.CenterItems)
                {
                    var itemView = baseItem is SfToolbarItem sfItem ? ToolbarHelper.GetView(sfItem) : (baseItem as SeparatorToolbarItem)?.DefaultView;
                    if (itemView == null || !itemView.IsVisible)
                        continue;

                    var child = this.Children.FirstOrDefault(x => x == itemView);
                    if (child == null)
                    {
                        continue;
                    }

                    if (isHorizontal)
                    {
                        var width = (double)itemView.DesiredSize.Width;
                        if (this.IsRTL)
                        {
                            xPos -= width + space;
                            child.Arrange(new Rect(xPos, bounds.Y, width, bounds.Height));
                        }
                        else
                        {
                            child.Arrange(new Rect(xPos, bounds.Y, width, bounds.Height));
                            xPos += width + space;
                        }
                    }
                    else
                    {
                        var height = (double)itemView.DesiredSize.Height;
                        child.Arrange(new Rect(bounds.X, yPos, bounds.Width, height));
                        yPos += height + space;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first visible item whose view bounds contain the point, or null. Separators
        /// are never returned. With groups, the leading and trailing collections are appended to
        /// ToolbarItems, so an item can be checked twice, but the earliest match wins.
        /// </summary>
        private SfToolbarItem? GetSelectedToolbarItem(Point selectedPoint)
        {
            if (this.HasLeadingOrTrailingItems())
            {
                var sfToolbarItem = this.toolbar?.ToolbarItems?
                    .Concat(this.toolbar?.LeadingItems ?? Enumerable.Empty<BaseToolbarItem>())
                    .Concat(this.toolbar?.TrailingItems ?? Enumerable.Empty<BaseToolbarItem>())
                    .OfType<SfToolbarItem>();

                return sfToolbarItem?.FirstOrDefault(x => ((x.View?.IsVisible == true) && x.View.Bounds.Contains(selectedPoint)) ||
                                                                        ((x.DefaultView?.IsVisible == true) && x.DefaultView.Bounds.Contains(selectedPoint)));
            }
            else
            {
                var toolbarItem = this.toolbar?.ToolbarItems?
                    .OfType<SfToolbarItem>()
                    .FirstOrDefault(x => ((x.View?.IsVisible == true) && x.View.Bounds.Contains(selectedPoint)) ||
                                                        ((x.DefaultView?.IsVisible == true) && x.DefaultView.Bounds.Contains(selectedPoint)));
                return toolbarItem;
            }
        }

        /// <summary>
        /// Center items alone do not count, so a toolbar whose items are all centered uses the
        /// sequential arrangement and measurement path.
        /// </summary>
        private bool HasLeadingOrTrailingItems()
        {
            return (this.toolbar?.LeadingItems != null && this.toolbar.LeadingItems.Any()) ||
           (this.toolbar?.TrailingItems != null && this.toolbar.TrailingItems.Any());
        }

        /// <summary>
        /// Ignores null items and items without an enabled view. It raises the tap event with the
        /// new and previous items, then updates selection. If the previous item is in the
        /// more-items list, its view there is refreshed. Finally it records the new item, hides the
        /// tooltip and shows the item's overlay toolbar if it has one.
        /// </summary>
        private void OnToolbarItemClicked(SfToolbarItem? sfToolbarItem)
        {
            var view = ToolbarHelper.GetView(sfToolbarItem);
            if (sfToolbarItem != null && view != null && view.IsEnabled != false)
            {
                this.toolbar?.InvokeTappedEvent(sfToolbarItem, this.selectedToolbarItem);
                ToolbarHelper.UpdateItemSelection(sfToolbarItem, this.selectedToolbarItem, this.toolbar);

                if (this.toolbar?.MoreItems != null && this.selectedToolbarItem != null)
                {
                    if (this.toolbar.MoreItems.Contains(this.selectedToolbarItem))
                    {
                        this.toolbar?.UpdateMoreItemView(null, this.selectedToolbarItem);
                    }
                }

                this.selectedToolbarItem = sfToolbarItem;
                this.UpdatePopup(null);
                if (sfToolbarItem.OverlayToolbar != null)
                {
                    sfToolbarItem.OverlayToolbar.IsVisible = true;
                }
            }
        }

        #endregion
    }
}
