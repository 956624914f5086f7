/*
 * Renders one toolbar item as a row of the overflow popup. The row has an optional font-glyph
 * Label of fixed 18-unit size, followed by the item's Text, or its Name when Text is empty, drawn
 * left-aligned. The selection fill is taken from the item's DefaultToolbarItemView, so the row
 * reflects whether the item is selected there. Enter or an accessibility click runs the toolbar's
 * tap and selection sequence and then hides the popup.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Graphics.Internals;
using IView = Microsoft.Maui.IView;

namespace Syncfusion.Maui.Toolbar
{
    internal class MoreItemView : SfView, IKeyboardListener
    {
        private SfToolbarItem toolbarItem;

        private FontImageSource icon;

        private Label imageFont;

        private IToolbar toolbar;

        internal MoreItemView(SfToolbarItem toolbarItem, IToolbar toolbar)
        {
            this.toolbar = toolbar;
            this.toolbarItem = toolbarItem;
            this.icon = toolbarItem.Icon;

            this.DrawingOrder = DrawingOrder.BelowContent;
            this.InitializeIconView();
        }
        
        /// <summary>
        /// Lets the row take keyboard focus, so that Enter reaches OnKeyDown.
        /// </summary>
        bool IKeyboardListener.CanBecomeFirstResponder => true;

        void IKeyboardListener.OnKeyDown(KeyEventArgs args)
        {
            if (args.Key == KeyboardKey.Enter)
            {
                this.OnEnterKeyClicked();
            }
        }

        void IKeyboardListener.OnKeyUp(KeyEventArgs args)
        {
        }

        /// <summary>
        /// Update the Icon color.
        /// </summary>
        internal void UpdateIconViewColor()
        {
            // Colour priority: the disabled colour first, then an explicit glyph colour, then the
            // item's IconColor, falling back to the glyph colour when IconColor is null. Popup
            // rows have no hover or selection icon colours.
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
                    this.imageFont.TextColor = this.toolbarItem.IconColor == null ? source.Color : this.toolbarItem.IconColor;
                }
            }
        }

        /// <inheritdoc/>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            // When both Text and Name are empty nothing is drawn, not even the selection fill.
            if (string.IsNullOrEmpty(this.toolbarItem.Text) && string.IsNullOrEmpty(this.toolbarItem.Name))
            {
                return;
            }

            canvas.SaveState();
            canvas.Antialias = true;
            bool isRTL = this.toolbar.IsRTL;
            Rect textFrame;
            string text = string.IsNullOrEmpty(this.toolbarItem.Text) ? this.toolbarItem.Name : this.toolbarItem.Text;
            var size = ToolbarViewHelper.GetTextSize(text, this.toolbarItem.TextStyle);
            // The text starts after the icon column, which is 16 padding counted twice plus an
            // 18-unit glyph. In LTR that gives x = 32 + 18 = 50, and the frame spans the rest of
            // the row. In RTL x = width - 50 - text width. For example, width 200 and text width
            // 60 give x 90, so the text ends at 150, where the icon column begins.
            float padding = 16;
            float desiredWidth = 18;
            float iconFrameX = (float)(isRTL ? dirtyRect.Width - (padding * 2) - desiredWidth - size.Width : (padding * 2) + desiredWidth);
            textFrame = new RectF(iconFrameX, 0, dirtyRect.Width - iconFrameX, dirtyRect.Height);

            var correctText = ToolbarViewHelper.TrimText(text, textFrame.Width, this.toolbarItem.TextStyle);

            if (this.toolbarItem.IsEnabled)
            {
                // The row is filled only for enabled items whose main-toolbar view is a selected
                // DefaultToolbarItemView. The fill covers the whole row and is drawn before the
                // text.
                if (this.toolbarItem.DefaultView is DefaultToolbarItemView defaultView && defaultView.IsSelected)
                {
                    canvas.FillColor = this.toolbarItem.SelectionHighlightColor;
                    canvas.FillRectangle(dirtyRect);
                }
            }

            var currTextStyle = this.UpdateTextColor(this.toolbarItem.TextStyle);
            ToolbarViewHelper.DrawText(canvas, correctText, currTextStyle, (Rect)textFrame, HorizontalAlignment.Left, VerticalAlignment.Center);
            canvas.RestoreState();
        }
        
        /// <inheritdoc/>
        protected override List<SemanticsNode> GetSemanticsNodesCore(double width, double height)
        {
            // A single node covers the row and can be clicked only when the item is enabled. Its
            // text falls back to Name and gets " Disabled" appended for disabled items.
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
        /// Intialize the icon view in the default toolbar view.
        /// </summary>
        private void InitializeIconView()
        {
            if (this.icon != null && this.icon is FontImageSource source)
            {
                this.imageFont = new Label()
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };

                AutomationProperties.SetIsInAccessibleTree(this.imageFont, false);
                // A fixed size, not IconSize, so every popup row shows its glyph at the same size.
                this.imageFont.FontSize = 18;
                this.imageFont.FontFamily = source.FontFamily;
                this.imageFont.FontAutoScalingEnabled = source.FontAutoScalingEnabled;
                this.imageFont.Text = source.Glyph;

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

                // Left padding of 16 and right padding of 10 set the glyph apart from the row edge
                // and from the text.
                this.imageFont.Padding = new Thickness(16, 0, 10, 0);
                this.Add(this.imageFont);
            }
        }

        private void OnSemanticsNodeClick(SemanticsNode node)
        {
            this.OnEnterKeyClicked();
        }

        /// <summary>
        /// To update the toolbar item selection and invoke item selection or tapped event and hide more item popup.
        /// </summary>
        private void OnEnterKeyClicked()
        {
            if (this.toolbarItem != null)
            {
                // Finds and store the previous selected ToolbarItem
                var previousItem = this.toolbar.GetPreviousSelectedItem();
                // The tapped event sees the old selection before it changes, and the stored
                // previous item is updated last.
                this.toolbar.InvokeTappedEvent(this.toolbarItem, previousItem);
                ToolbarHelper.UpdateItemSelection(this.toolbarItem, previousItem, this.toolbar);
                this.toolbar.UpdatePreviousSelectedItem(this.toolbarItem);
            }

            // Hides the popup after activation, outside the null check on the item.
            this.toolbar.HideMoreItemPopup();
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
                // A new style is built and the item's TextStyle is left unchanged. Only the colour
                // becomes the disabled colour.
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
