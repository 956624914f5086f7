using System.Collections.Generic;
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
    /// Selection, tooltips, templates and small lookups shared by the toolbar's views.
    /// </summary>
    internal static class ToolbarHelper
    {
        /// <summary>
        /// The width of a navigation arrow button.
        /// </summary>
        private const double IconWidth = 48;

        /// <summary>
        /// Space around the tooltip text.
        /// </summary>
        private const double TooltipPadding = 8;

        /// <summary>
        /// Selects the tapped item by the toolbar's SelectionMode, keeps SelectedItems and the item
        /// views in step, and raises SelectionChanged with the items added and removed. Single keeps a
        /// tapped item selected, SingleDeselect unselects it, and Multiple toggles it while keeping the
        /// others. Nothing is raised when the selection does not change.
        /// </summary>
        internal static void UpdateItemSelection(SfToolbarItem currentItem, SfToolbarItem? previousItem, IToolbar? toolbar)
        {
            if (toolbar == null)
            {
                return;
            }

            var selectedItems = toolbar.SelectedItems;
            bool isSelected = selectedItems.Contains(currentItem);
            var addedItems = new List<SfToolbarItem>();
            var removedItems = new List<SfToolbarItem>();
            if (toolbar.SelectionMode == ToolbarSelectionMode.Multiple)
            {
                (isSelected ? removedItems : addedItems).Add(currentItem);
            }
            else if (!isSelected || toolbar.SelectionMode == ToolbarSelectionMode.SingleDeselect)
            {
                removedItems.AddRange(selectedItems);
                if (!isSelected)
                {
                    addedItems.Add(currentItem);
                }
            }

            if (addedItems.Count == 0 && removedItems.Count == 0)
            {
                return;
            }

            foreach (var item in removedItems)
            {
                selectedItems.Remove(item);
                if (item.DefaultView is DefaultToolbarItemView view)
                {
                    view.ClearSelection();
                    view.UpdateIconViewColor();
                }
            }

            foreach (var item in addedItems)
            {
                selectedItems.Add(item);
                if (item.DefaultView is DefaultToolbarItemView view)
                {
                    view.UpdateSelection();
                    view.UpdateIconViewColor();
                }
            }

            toolbar.InvokeSelectionChangedEvent(addedItems, removedItems);
        }

        internal static Label InitializeToolTipView(Label? tooltipView, IToolbar toolbar)
        {
            tooltipView ??= new Label();
            var textStyle = toolbar.ToolTipSettings.TextStyle;
            tooltipView.TextColor = textStyle.TextColor;
            tooltipView.FontSize = textStyle.FontSize;
            tooltipView.FontFamily = textStyle.FontFamily;
            tooltipView.FontAttributes = textStyle.FontAttributes;
            tooltipView.Padding = new Thickness(TooltipPadding);
            tooltipView.HorizontalTextAlignment = TextAlignment.Center;
            tooltipView.VerticalTextAlignment = TextAlignment.Center;
            return tooltipView;
        }

        internal static SfTooltip InitializeTooltip(SfTooltip tooltip, Label? tooltipView, IToolbar toolbar)
        {
            tooltip.Content = tooltipView;
            tooltip.Background = toolbar.ToolTipSettings.Background;
            tooltip.Position = GetTooltipPosition(toolbar);
            return tooltip;
        }

        /// <summary>
        /// Prepares the popup that carries the tooltip: no header, footer, overlay or animation, and
        /// the tooltip as its content.
        /// </summary>
        internal static SfPopup InitializePopup(SfPopup popup, SfTooltip tooltip, IToolbar toolbar)
        {
            popup.ShowHeader = false;
            popup.ShowFooter = false;
            popup.ShowOverlayAlways = false;
            popup.AnimationMode = PopupAnimationMode.None;
            popup.PopupStyle.PopupBackground = Brush.Transparent;
            popup.PopupStyle.HasShadow = false;
            popup.ContentTemplate = new DataTemplate(() => tooltip);
            return popup;
        }

        /// <summary>
        /// A tooltip shows below the items of a horizontal toolbar, and beside those of a vertical one,
        /// on the side away from the toolbar's start.
        /// </summary>
        internal static TooltipPosition GetTooltipPosition(IToolbar? toolbar)
        {
            if (toolbar?.Orientation == ToolbarOrientation.Vertical)
            {
                return toolbar.IsRTL ? TooltipPosition.Left : TooltipPosition.Right;
            }

            return TooltipPosition.Bottom;
        }

        /// <summary>
        /// Opens the popup with the tooltip next to the view, sized to the text.
        /// </summary>
        internal static void ShowTooltip(string text, SfTooltip tooltip, SfPopup popup, View view, IToolbar? toolbar)
        {
            if (string.IsNullOrEmpty(text) || toolbar == null)
            {
                return;
            }

            var textSize = ToolbarViewHelper.GetTextSize(text, toolbar.ToolTipSettings.TextStyle);
            popup.WidthRequest = textSize.Width + (TooltipPadding * 2);
            popup.HeightRequest = textSize.Height + (TooltipPadding * 2);
            tooltip.Show();
            var position = tooltip.Position switch
            {
                TooltipPosition.Left => PopupRelativePosition.AlignLeft,
                TooltipPosition.Top => PopupRelativePosition.AlignTop,
                TooltipPosition.Right => PopupRelativePosition.AlignRight,
                _ => PopupRelativePosition.AlignBottom,
            };
            popup.ShowRelativeToView(view, position, 0, 0);
        }

        /// <summary>
        /// Makes a view from a template (or from the template a selector picks), bound to the given object.
        /// </summary>
        internal static View CreateTemplateView(DataTemplate template, object? bindingContext)
        {
            if (template is DataTemplateSelector selector)
            {
                template = selector.SelectTemplate(bindingContext, null);
            }

            var view = (View)template.CreateContent();
            view.BindingContext = bindingContext;
            return view;
        }

        /// <summary>
        /// The flow direction of the element, or of the nearest parent that sets one.
        /// </summary>
        internal static FlowDirection GetEffectiveFlowDirection(VisualElement element)
        {
            for (Element? current = element; current != null; current = current.Parent)
            {
                if (current is VisualElement visualElement && visualElement.FlowDirection != FlowDirection.MatchParent)
                {
                    return visualElement.FlowDirection;
                }
            }

            return FlowDirection.LeftToRight;
        }

        internal static LayoutOptions GetLayoutOptions(ToolbarItemAlignment alignment)
        {
            return alignment switch
            {
                ToolbarItemAlignment.Start => LayoutOptions.Start,
                ToolbarItemAlignment.End => LayoutOptions.End,
                _ => LayoutOptions.Center,
            };
        }

        /// <summary>
        /// Gives the default backward arrow its color, or its disabled color while it is disabled.
        /// A templated arrow keeps its own colors.
        /// </summary>
        internal static void UpdateBackwardButtonIconColor(View view, Color color, Color disabledColor)
        {
            UpdateButtonIconColor(view, color, disabledColor);
        }

        /// <summary>
        /// Gives the default forward arrow its color, or its disabled color while it is disabled.
        /// </summary>
        internal static void UpdateForwardButtonIconColor(View view, Color color, Color disabledColor)
        {
            UpdateButtonIconColor(view, color, disabledColor);
        }

        internal static double GetIconWidth()
        {
            return IconWidth;
        }

        /// <summary>
        /// The view that stands for the item in the toolbar: the toolbar's own view of it, or else
        /// its custom view.
        /// </summary>
        internal static View? GetView(SfToolbarItem? item)
        {
            return item?.DefaultView ?? item?.View;
        }

        /// <summary>
        /// A label used as an item is read by screen readers as the item, by its text.
        /// </summary>
        internal static void ConfigureLabelAccessibility(Label label)
        {
            AutomationProperties.SetIsInAccessibleTree(label, true);
            if (string.IsNullOrEmpty(SemanticProperties.GetDescription(label)))
            {
                SemanticProperties.SetDescription(label, label.Text);
            }
        }

        /// <summary>
        /// Gives a separator in the toolbar its new line thickness across the toolbar's main axis.
        /// </summary>
        internal static void UpdateSeparatorView(View? view, double thickness)
        {
            if (view is not SeparatorView separatorView)
            {
                return;
            }

            if (separatorView.Toolbar.Orientation == ToolbarOrientation.Horizontal)
            {
                separatorView.WidthRequest = thickness;
            }
            else
            {
                separatorView.HeightRequest = thickness;
            }
        }

        private static void UpdateButtonIconColor(View view, Color color, Color disabledColor)
        {
            if (view is SfIconButton button)
            {
                button.UpdateIconColor(view.IsEnabled ? color : disabledColor);
            }
        }
    }
}
