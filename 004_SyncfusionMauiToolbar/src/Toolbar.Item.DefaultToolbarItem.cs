/*
 * Draws a standard toolbar item. It can show a font-glyph icon, hosted as a Label child, and the
 * item's text, painted on the canvas, with selection or hover fills painted before the text.
 * MeasureContent always reports the item's fixed Size. ArrangeContentItems places the icon, and
 * DrawTextWithIcon places the text in the space that is left, using the same spacing arithmetic,
 * so the two must change together. UpdateSelection and ClearSelection set the flags that
 * UpdateEffects and UpdateIconViewColor read. Enter or an accessibility click runs the toolbar's
 * tap and selection sequence.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using micro = Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Graphics.Internals;
using IView = Microsoft.Maui.IView;

namespace Syncfusion.Maui.Toolbar
{
    internal class DefaultToolbarItemView : SfView, IKeyboardListener
    {
        /// <summary>
        /// Represents the EffectsView.
        /// </summary>
        internal SfEffectsView EffectsView;

        /// <summary>
        /// Represents the toolbar item.
        /// </summary>
        private readonly SfToolbarItem toolbarItem;

        /// <summary>
        /// Represents the font image source.
        /// </summary>
        private readonly FontImageSource icon;

        /// <summary>
        /// Represents the font image.
        /// </summary>
        private Label imageFont;

        /// <summary>
        /// Represents the toolbar.
        /// </summary>
        private IToolbar toolbar;

        /// <summary>
        /// Represents whether the toollbar item is mouse over.
        /// </summary>
        private bool isMouseOver;

        /// <summary>
        /// Represents whether the toolbar item is selected.
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// Backing field to hold the value of <see cref="IsHovered"/>.
        /// </summary>
        private bool isHovered;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultToolbarItemView"/> class.
        /// </summary>
        /// <param name="toolbarItem">Specifies the IToolbarItem.</param>
        /// <param name="toolbar">Specifies the Toolbar.</param>
        internal DefaultToolbarItemView(SfToolbarItem toolbarItem, IToolbar toolbar)
        {
            this.toolbar = toolbar;
            this.toolbarItem = toolbarItem;
            this.icon = toolbarItem.Icon;
            this.DrawingOrder = DrawingOrder.BelowContent;
            this.isSelected = false;
            this.IsHovered = false;
            this.IsEnabled = toolbarItem.IsEnabled;

            // In a horizontal toolbar the item is centred across the bar's height. In a vertical
            // toolbar it is centred across the bar's width.
            if (this.toolbar.Orientation == ToolbarOrientation.Horizontal)
            {
                this.VerticalOptions = LayoutOptions.Center;
            }
            else
            {
                this.HorizontalOptions = LayoutOptions.Center;
            }
            
            // The icon Label is added before the effects view, so when an icon exists it is the
            // first child.
            this.InitializeIconView();
            this.InitializeEffectsView();
        }

        /// <summary>
        /// Lets the item take keyboard focus, so that Enter reaches OnKeyDown.
        /// </summary>
        bool IKeyboardListener.CanBecomeFirstResponder => true;

        internal bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                // Returning on an equal value avoids a redraw when the same state is assigned
                // again.
                if (this.isSelected == value)
                {
                    return;
                }

                this.isSelected = value;
                this.InvalidateDrawable();
            }
        }

        /// <summary>
        /// Gets or sets the isHovered.
        /// </summary>
        internal bool IsHovered
        {
            get
            {
                return this.isHovered;
            }

            set
            {
                if (this.isHovered == value)
                {
                    return;
                }

                this.isHovered = value;
                this.InvalidateDrawable();
            }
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
        /// Clear the selected or hovered item in the toolbar.
        /// </summary>
        internal void ClearSelection()
        {
            // Resets any running effect and clears both flags. hover is cleared through the field,
            // so it does not redraw on its own. The final InvalidateDrawable still forces one
            // redraw even when both flags were already false.
            this.RemoveEffects();
            this.isHovered = false;
            this.IsSelected = false;
            this.InvalidateDrawable();
        }

        /// <summary>
        /// Update the toolbar item's icon view and text view position.
        /// </summary>
        internal void UpdateTextAndIconPosition()
        {
            // Only side-by-side layouts are handled here. The icon's X offset depends on which
            // side the text sits, so the view re-measures and re-arranges within its current Width
            // and Height. Top or Bottom positions trigger nothing.
            if (this.toolbarItem.TextPosition == ToolbarItemTextPosition.Right || this.toolbarItem.TextPosition == ToolbarItemTextPosition.Left)
            {
                this.MeasureContent(this.Width, this.Height);
                this.ArrangeContent(new Rect(0, 0, this.Width, this.Height));
                this.InvalidateDrawable();
            }
        }

        /// <summary>
        /// Update the toolbar item selection.
        /// </summary>
        internal void UpdateSelection()
        {
            // Hover is cleared as the item is selected. UpdateEffects draws hover only on
            // unselected items, so the selection fill is what shows.
            this.RemoveEffects();
            this.isHovered = false;
            this.IsSelected = true;
            this.InvalidateDrawable();
        }

        /// <summary>
        /// Update the Icon color.
        /// </summary>
        internal void UpdateIconViewColor()
        {
            // Colour priority: the disabled colour first, then an explicit glyph colour. After
            // that comes the item's hover, selection or normal icon colour, chosen by state with
            // hover checked before selection. Each of these falls back to the glyph colour when it
            // is null. Nothing happens without an icon Label.
            if (this.icon != null && this.icon is FontImageSource source && this.imageFont != null)
            {
                if (!this.toolbarItem.IsEnabled)
                {
                    this.imageFont.TextColor = this.toolbarItem.DisabledTextColor;
                }
                else if (source.Color != null && !source.Color.Equals(null))
                {
                    this.imageFont.TextColor = source.Color;
                }
                else
                {
                    if (this.IsHovered)
                    {
                        this.imageFont.TextColor = this.toolbarItem.ItemHoverIconColor == null ? source.Color : this.toolbarItem.ItemHoverIconColor;
                    }
                    else if (this.IsSelected)
                    {
                        this.imageFont.TextColor = this.toolbarItem.ItemSelectionIconColor == null ? source.Color : this.toolbarItem.ItemSelectionIconColor;
                    }
                    else
                    {
                        this.imageFont.TextColor = this.toolbarItem.IconColor == null ? source.Color : this.toolbarItem.IconColor;
                    }
                }
            }
        }

        /// <inheritdoc/>
        protected override micro.Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            // The constraints are ignored, and the view always asks for the item's configured
            // Size. For example, a 40x40 item reports 40x40 whatever space is offered.
            var width = this.toolbarItem.Size.Width;
            var height = this.toolbarItem.Size.Height;

            foreach (var child in this.Children)
            {
                if (child is Label)
                {
                    // The icon Label is measured inside an IconSize square. Every other child,
                    // such as the effects view, gets the full item size.
                    child.Measure(this.toolbarItem.IconSize, this.toolbarItem.IconSize);
                }
                else
                    child.Measure(width, height);
            }

            return new micro.Size(width, height);
        }

        /// <inheritdoc/>
        protected override micro.Size ArrangeContent(Rect bounds)
        {
            // The Label goes through ArrangeContentItems for placement that accounts for the text.
            // Every other child fills the bounds.
            foreach (var child in this.Children)
            {
                if (child is Label label)
                {
                    this.ArrangeContentItems(bounds, label);
                }
                else
                    child.Arrange(bounds);
            }

            return bounds.Size;
        }

        /// <inheritdoc/>
        protected override void OnDraw(micro.ICanvas canvas, micro.RectF dirtyRect)
        {
            // Effects are painted before the text, so the text sits on top of any selection or
            // hover fill.
            this.UpdateEffects(canvas, dirtyRect, this.toolbarItem);
            this.DrawTextWithIcon(canvas, dirtyRect);
        }

        /// <inheritdoc/>
        protected override List<SemanticsNode> GetSemanticsNodesCore(double width, double height)
        {
            // A single node covers the whole item and can be clicked only when the item is
            // enabled. Its text falls back to Name when Text is empty, and " Disabled" is appended
            // for disabled items. For example, a disabled item named Bold reads "Bold Disabled".
            var semanticsNode = new SemanticsNode
            {
                Id = 0,
                Bounds = new Rect(0, 0, width, height),
                IsTouchEnabled = true
            };

            if (this.toolbarItem.IsEnabled)
            {
                semanticsNode.OnClick = this.OnSemanticsNodeClick;
            }

            var text = string.IsNullOrEmpty(this.toolbarItem.Text) ? this.toolbarItem.Name : this.toolbarItem.Text;
            if (!this.toolbarItem.IsEnabled)
            {
                semanticsNode.Text = text + " Disabled";
            }
            else
            {
                semanticsNode.Text = text;
            }

            return new List<SemanticsNode> { semanticsNode };
        }

        /// <summary>
        /// To arrange the child items in the default toolbar view.
        /// </summary>
        /// <param name="bounds">Finalized size of DefaultToolbar item view.</param>
        /// <param name="label">Specifies the icon view of the   DefaultToolbar item.</param>
        private void ArrangeContentItems(Rect bounds, IView label)
        {
            // Without text, the icon gets the whole bounds and its own Center options centre it.
            if (!string.IsNullOrEmpty(this.toolbarItem.Text))
            {
                var size = ToolbarViewHelper.GetTextSize(this.toolbarItem.Text, this.toolbarItem.TextStyle);
                if (ToolbarViewHelper.IsTextPositionTopOrBottom(this.toolbarItem))
                {
                    // space is the height left after stacking the icon and the text, floored at
                    // zero, and halfSpace is half of it. Example: Size.Height 60, IconSize 24 and
                    // text height 16 give space 20 and halfSpace 10. With text at Bottom the icon
                    // sits at y 10. At Top it sits at bounds.Height minus (icon height + 10).
                    var space = this.toolbarItem.Size.Height - (this.toolbarItem.IconSize + size.Height) > 0 ? this.toolbarItem.Size.Height - (this.toolbarItem.IconSize + size.Height) : 0;
                    var halfSpace = space > 0 ? space / 2 : 0;
                    // The icon's height is capped at the item's height.
                    double desiredHeight = label.DesiredSize.Height < this.toolbarItem.Size.Height ? label.DesiredSize.Height : this.toolbarItem.Size.Height;
                    var iconFrameY = this.toolbarItem.TextPosition == ToolbarItemTextPosition.Bottom ? halfSpace : bounds.Height - (desiredHeight + halfSpace);
                    label.Arrange(new Rect(0, iconFrameY, bounds.Width, desiredHeight));
                }
                else
                {
                    bool isRTL = this.toolbar.IsRTL;
                    // This fixed 8-unit gap between icon and text is repeated in DrawTextWithIcon.
                    // Keep the two values equal.
                    var padding = 8;
                    var space = this.toolbarItem.Size.Width - (this.toolbarItem.IconSize + padding + size.Width) > 0 ? this.toolbarItem.Size.Width - (this.toolbarItem.IconSize + padding + size.Width) : 0;
                    var halfSpace = space > 0 ? space / 2 : 0;
                    double desiredWidth = label.DesiredSize.Width < this.toolbarItem.Size.Width ? label.DesiredSize.Width : this.toolbarItem.Size.Width;
                    double iconFrameX;
                    // Right means text after the icon. In LTR that puts the icon at x = halfSpace,
                    // and RTL mirrors this to the right edge. Example: width 120, IconSize 24 and
                    // text width 48 give space 40 and halfSpace 20, so LTR with text Right places
                    // the icon at x 20.
                    if (isRTL)
                    {
                        iconFrameX = this.toolbarItem.TextPosition == ToolbarItemTextPosition.Right ? bounds.Width - (desiredWidth + halfSpace) : halfSpace;
                    }
                    else
                    {
                        iconFrameX = this.toolbarItem.TextPosition == ToolbarItemTextPosition.Right ? halfSpace : bounds.Width - (desiredWidth + halfSpace);
                    }
                    
                    label.Arrange(new Rect(iconFrameX, 0, desiredWidth, bounds.Height));
                }
            }
            else
            {
                label.Arrange(new Rect(0, 0, bounds.Width, bounds.Height));
            }
        }

        /// <summary>
        /// Intialize the icon view in the default toolbar view.
        /// </summary>
        private void InitializeIconView()
        {
            if (this.icon != null && this.icon is FontImageSource source)
            {
                this.imageFont = new Label()
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };

                // The glyph is hidden from accessibility, because the item exposes its own
                // semantics node carrying the text or name.
                AutomationProperties.SetIsInAccessibleTree(this.imageFont, false);
                // The font size equals IconSize, which matches the IconSize square MeasureContent
                // gives the Label.
                this.imageFont.FontSize = this.toolbarItem.IconSize;
                this.imageFont.FontFamily = source.FontFamily;
                this.imageFont.FontAutoScalingEnabled = source.FontAutoScalingEnabled;
                this.imageFont.Text = source.Glyph;

                // Same colour priority as UpdateIconViewColor, without the hover and selection
                // cases, because a new view starts as neither.
                if (!this.toolbarItem.IsEnabled)
                {
                    this.imageFont.TextColor = this.toolbarItem.DisabledTextColor;
                }
                else if (source.Color != null && !source.Color.Equals(null))
                {
                    this.imageFont.TextColor = source.Color;
                }
                else
                {
                    this.imageFont.TextColor = this.toolbarItem.IconColor == null ? source.Color : this.toolbarItem.IconColor;
                }

                this.Add(this.imageFont);
            }
        }

        /// <summary>
        /// To arrange the child items in the default toolbar view.
        /// </summary>
        private void InitializeEffectsView()
        {
            this.EffectsView = new SfEffectsView();
            // The effects view ignores touches, so input reaches the item. It is clipped so its
            // drawing stays inside the item.
            this.EffectsView.ShouldIgnoreTouches = true;
            this.EffectsView.ClipToBounds = true;
            this.EffectsView.AnimationCompleted += this.EffectsView_AnimationCompleted;
            this.Children.Add(this.EffectsView);
        }

        /// <summary>
        /// Reset the EffectsView and rearrange child view when animation is completed.
        /// </summary>
        private void EffectsView_AnimationCompleted(object sender, EventArgs e)
        {
            // Resets the effect once its animation ends. It then redraws a selected or hovered
            // item so that fill is painted again.
            this.EffectsView?.Reset();
            if (this.IsSelected || this.IsHovered)
            {
                this.InvalidateDrawable();
            }
        }

        /// <summary>
        /// To draw the text with icon in the default tooolbar item .
        /// </summary>
        /// <param name="canvas">Graphics drawn for the visible portion of the drawing canvas.</param>
        /// <param name="dirtyRect">Dimensions of that canvas.</param>
        private void DrawTextWithIcon(micro.ICanvas canvas, micro.RectF dirtyRect)
        {
            // Icon-only items draw nothing here, because the glyph comes from the Label child.
            if (string.IsNullOrEmpty(this.toolbarItem.Text))
            {
                return;
            }
            
            canvas.SaveState();
            canvas.Antialias = true;
            Rect textFrame;
            var size = ToolbarViewHelper.GetTextSize(this.toolbarItem.Text, this.toolbarItem.TextStyle);

            if (this.icon != null && this.imageFont != null)
            {
                if (ToolbarViewHelper.IsTextPositionTopOrBottom(this.toolbarItem))
                {
                    var space = this.toolbarItem.Size.Height - (this.toolbarItem.IconSize + size.Height) > 0 ? this.toolbarItem.Size.Height - (this.toolbarItem.IconSize + size.Height) : 0;
                    var halfSpace = space > 0 ? (float)space / 2f : 0;
                    double desiredHeight = this.imageFont.DesiredSize.Width < this.toolbarItem.Size.Width ? this.imageFont.DesiredSize.Width : this.toolbarItem.Size.Width;
                    var iconFrameHeight = dirtyRect.Height - (float)desiredHeight - (float)space;
                    // With text at Bottom, the text frame starts below the icon at icon height +
                    // halfSpace. At Top it starts at halfSpace. Its height is whatever remains
                    // after the icon and the spare space.
                    var iconFrameY = this.toolbarItem.TextPosition == ToolbarItemTextPosition.Bottom ? (float)this.imageFont.DesiredSize.Height + halfSpace : 0 + halfSpace;
                    textFrame = new RectF(0, iconFrameY, dirtyRect.Width, iconFrameHeight);
                }
                else
                {
                    bool isRTL = this.toolbar.IsRTL;
                    int padding = 8;
                    // Same spacing as ArrangeContentItems. In LTR with text Right, the text frame
                    // starts after the icon at x = icon width + halfSpace. With text Left it
                    // starts at halfSpace, and RTL swaps the two cases. The frame's width is the
                    // drawing width minus the icon width and the spare space, for example 120 - 24
                    // - 40 = 56.
                    var space = this.toolbarItem.Size.Width - (this.toolbarItem.IconSize + padding + size.Width) > 0 ? this.toolbarItem.Size.Width - (this.toolbarItem.IconSize + padding + size.Width) : 0;
                    var halfSpace = space > 0 ? (float)space / 2f : 0;
                    double desiredWidth = this.imageFont.DesiredSize.Width < this.toolbarItem.Size.Width ? this.imageFont.DesiredSize.Width : this.toolbarItem.Size.Width;
                    var iconFrameWidth = dirtyRect.Width - (float)desiredWidth - (float)space;
                    float iconFrameX;
                    if (isRTL)
                    {
                        iconFrameX = this.toolbarItem.TextPosition == ToolbarItemTextPosition.Right ? 0 + halfSpace : (float)this.imageFont.DesiredSize.Width + halfSpace;
                    }
                    else
                    {
                        iconFrameX = this.toolbarItem.TextPosition == ToolbarItemTextPosition.Right ? (float)this.imageFont.DesiredSize.Width + halfSpace : 0 + halfSpace;
                    }

                    textFrame = new RectF(iconFrameX, 0, iconFrameWidth, dirtyRect.Height);
                }
            }
            else
            {
                // Without an icon Label, the text is centred over the whole item.
                textFrame = new RectF(0, 0, dirtyRect.Width, dirtyRect.Height);
            }

            var text = this.toolbarItem.Text;
            // The text is trimmed to fit the frame's width, then drawn centred both ways within
            // the frame.
            var correctText = ToolbarViewHelper.TrimText(text, textFrame.Width, this.toolbarItem.TextStyle);
            var currTextStyle = this.UpdateTextColor(this.toolbarItem.TextStyle);

            ToolbarViewHelper.DrawText(canvas, correctText, currTextStyle, (Rect)textFrame, micro.HorizontalAlignment.Center, micro.VerticalAlignment.Center);
            canvas.RestoreState();
        }

        /// <summary>
        /// Draw the selection and hover in the ToolbaItem.
        /// </summary>
        /// <param name="canvas">Graphics drawn for the visible portion of the drawing canvas.</param>
        /// <param name="dirtyRect">Dimensions of that canvas.</param>
        /// <param name="item">Toolbar item to be drawn.</param>
        private void UpdateEffects(micro.ICanvas canvas, micro.RectF dirtyRect, SfToolbarItem item)
        {
            // Disabled items never show a selection or hover fill.
            if (!this.IsEnabled)
            {
                return;
            }

            if (this.IsSelected)
            {
                ToolbarViewHelper.DrawSelection(canvas, dirtyRect, item);
            }

            // Selection takes precedence, so hover is drawn only on unselected items.
            if (this.IsHovered && !this.IsSelected)
            {
                ToolbarViewHelper.DrawHover(canvas, dirtyRect, item);
            }
        }

        /// <summary>
        /// To remove the EffectsView .
        /// </summary>
        private void RemoveEffects()
        {
            if (this.EffectsView == null)
            {
                return;
            }

            this.EffectsView.Reset();
        }

        /// <summary>
        /// Semantics node click.
        /// </summary>
        /// <param name="node">SemanticsNode element.</param>
        private void OnSemanticsNodeClick(SemanticsNode node)
        {
            // Accessibility activation follows the same path as pressing Enter.
            this.OnEnterKeyClicked();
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
                // The tapped event sees the old selection before UpdateItemSelection changes it.
                // The stored previous item is replaced last, so the next activation treats this
                // item as the previous one.
                this.toolbar.InvokeTappedEvent(this.toolbarItem, previousItem);
                ToolbarHelper.UpdateItemSelection(this.toolbarItem, previousItem, this.toolbar);
                this.toolbar.UpdatePreviousSelectedItem(this.toolbarItem);
                if (this.toolbarItem.OverlayToolbar != null)
                {
                    this.toolbarItem.OverlayToolbar.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Updated the text color of the toolbar item  which is disabled.
        /// </summary>
        /// <param name="textStyle">Gets the TextStyle.</param>
        /// <returns>Api returns the ToolbarTextStyle.</returns>
        private ToolbarTextStyle UpdateTextColor(ToolbarTextStyle textStyle)
        {
            if (this.toolbarItem.IsEnabled)
            {
                return textStyle;
            }
            else
            {
                // A new style is built and the item's own TextStyle is left unchanged. The copy
                // has the same font settings, with TextColor replaced by the disabled colour.
                return new ToolbarTextStyle
                {
                    TextColor = this.toolbarItem.DisabledTextColor,
                    FontFamily = textStyle.FontFamily,
                    FontSize = textStyle.FontSize,
                    FontAutoScalingEnabled = textStyle.FontAutoScalingEnabled,
                    FontAttributes = textStyle.FontAttributes
                };
            }
        }
    }
}
