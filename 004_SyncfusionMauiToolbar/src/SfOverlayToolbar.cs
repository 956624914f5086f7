/*
 * A toolbar whose back icon hides the whole toolbar when tapped. CreateBackIcon builds either a
 * 40x40 arrow icon button (a left arrow when horizontal, an up arrow otherwise) or, when
 * BackIconTemplate is set, wraps that template in a 56x56 button. The icon is created on handler
 * change and rebuilt when the template changes. OnTouch remembers a press that starts on the icon
 * and runs the back action on the next release; every release also closes the tooltip. OnDraw
 * paints a divider between the back icon area and the rest, but only for the built-in icon, and
 * UpdatePopup shows the icon's tooltip styled from ToolTipSettings.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Graphics.Internals;
using Syncfusion.Maui.Popup;

namespace Syncfusion.Maui.Toolbar
{
    public class SfOverlayToolbar : SfToolbar, ITouchListener
    {
        /// <summary>
        /// Set when UpdatePopup shows the tooltip and cleared when it hides it. This stops the
        /// tooltip from being shown again while it is open.
        /// </summary>
        internal bool IsTooltipOpen;
        /// <summary>
        /// Passed with BackIconTemplate to ToolbarHelper.CreateTemplateView when a template back
        /// icon is built.
        /// </summary>
        internal IList<BaseToolbarItem> MainToolbarItems;
        /// <summary>
        /// Length of the divider line across the toolbar's thickness; the margin in OnDraw centres
        /// it.
        /// </summary>
        private const int SeparatorSize = 28;
        /// <summary>
        /// Depth of the back icon area at the start or end; the divider is drawn this far in from
        /// that edge.
        /// </summary>
        private const int BackButtonAreaSize = 56;
        private SfPopup popup;
        private SfTooltip tooltip;
        private Label? tooltipView;
        /// <summary>
        /// True from a press that lands on the back icon until the next release. That release runs
        /// the back action wherever it lands.
        /// </summary>
        private bool isPressed;

        public SfOverlayToolbar()
        {
            // The helpers return the instances that are kept. The tooltip view is built before the
            // tooltip, and the tooltip before the popup, because each is passed into the next.
            this.popup = new SfPopup();
            this.tooltip = new SfTooltip();
                       
            this.tooltipView = ToolbarHelper.InitializeToolTipView(this.tooltipView, this);
            this.tooltip = ToolbarHelper.InitializeTooltip(this.tooltip, this.tooltipView, this);
            this.popup = ToolbarHelper.InitializePopup(this.popup, this.tooltip, this);
            
            // With no template, canvas drawing goes below the child views, so the divider from
            // OnDraw sits beneath them.
            if (this.BackIconTemplate == null)
            {
                this.DrawingOrder = DrawingOrder.BelowContent;
            }

            this.AddTouchListener(this);
            // The colour tracks the SfToolbarBackIconColor resource, and OnBackIconColorChanged
            // forwards each new value to the built-in icon.
            this.SetDynamicResource(BackIconColorProperty, "SfToolbarBackIconColor");
        }

        #region Backing store

        public static readonly BindableProperty BackIconColorProperty =
            BindableProperty.Create(nameof(BackIconColor), typeof(Color), typeof(SfOverlayToolbar), default(Color), BindingMode.OneWay, propertyChanged: OnBackIconColorChanged, defaultValueCreator: (bindable) => Color.FromArgb("#49454F"));

        /// <summary>
        /// A change remeasures and redraws, so the icon and the divider move to the other end.
        /// </summary>
        public static readonly BindableProperty BackIconAlignmentProperty =
            BindableProperty.Create(nameof(BackIconAlignment), typeof(OverlayToolbarBackIconPosition), typeof(SfToolbar), OverlayToolbarBackIconPosition.Start, BindingMode.OneWay, propertyChanged: OnOverlayBackButtonPositionChanged);

        public static readonly BindableProperty BackIconTemplateProperty =
            BindableProperty.Create(nameof(BackIconTemplate), typeof(DataTemplate), typeof(SfOverlayToolbar), null, BindingMode.OneWay, propertyChanged: OnOverlayBackIconTemplateChanged);

        /// <summary>
        /// There is no change callback; a new text takes effect the next time UpdatePopup shows the
        /// tooltip.
        /// </summary>
        public static readonly BindableProperty BackIconToolTipTextProperty =
            BindableProperty.Create(nameof(BackIconToolTipText), typeof(string), typeof(SfOverlayToolbar), string.Empty, propertyChanged: null);

        #endregion
        #region Public properties

        /// <summary>
        /// Gets or sets the SfOverlayToolbar back icon color.
        /// </summary>
        /// <value>
        /// The <see cref="T:Microsoft.Maui.Graphics.Color" /> that defines the background color of the overlay toolbar back icon. 
        /// This is a bindable property.
        /// </value>
        /// <example>
        /// This example demonstrates how to set the back icon color of the overlay toolbar.
        /// <code lang="XAML">
        ///     <toolbar:SfOverlayToolbar BackIconColor="Red" />
        /// </code>
        /// <code lang="C#">
        ///     this.overlaytoolbar.BackIconColor = Colors.Red;
        /// </code>
        /// </example>
        public Color BackIconColor
        {
            get { return (Color)GetValue(BackIconColorProperty); }
            set { SetValue(BackIconColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the alignment property of the back icon. 
        /// </summary>
        /// <value>
        /// The <see cref="Syncfusion.Maui.Toolbar.OverlayToolbarBackIconPosition" /> that defines the alignment of the back icon. 
        /// This is a bindable property.
        /// </value>
        /// <example>
        /// This example demonstrates how to set the back icon position.
        /// <code lang="XAML">
        ///     <toolbar:SfOverlayToolbar BackIconAlignment="End" />
        /// </code>
        /// <code lang="C#">
        ///  toolbar.BackIconAlignment =OverlayToolbarBackIconPosition.End;
        /// </code>
        /// </example>
        public OverlayToolbarBackIconPosition BackIconAlignment
        {
            get { return (OverlayToolbarBackIconPosition)GetValue(BackIconAlignmentProperty); }
            set { SetValue(BackIconAlignmentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the back icon content for toolbar.
        /// </summary>
        /// <value>
        /// The <see cref="T:Microsoft.Maui.Controls.DataTemplate" />  that defines the structure of the back icon. 
        /// This is a bindable property.
        /// </value>
        /// <example>
        /// This example demonstrates how to BackIconTemplate of the toolbar back icon.
        /// <code lang="XAML">
        ///      <toolbar:SfOverlayToolbar BackIconTemplate="{StaticResource templateItem}" >
        ///      </toolbar:SfOverlayToolbar>
        ///      
        ///     <DataTemplate x:Key="templateItem">
        ///         <Image Source="folder.png" WidthRequest="56" HeightRequest="56" />
        ///     </DataTemplate >
        /// </code>
        /// </example>
        public DataTemplate BackIconTemplate
        {
            get { return (DataTemplate)GetValue(BackIconTemplateProperty); }
            set { SetValue(BackIconTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the tooltip text for SfOverlayToolbar back icon.
        /// </summary>
        /// <value>
        /// The <see cref="T:System.String" />  that defines the tool tip text of the toolbar back icon. 
        /// This is a bindable property.
        /// </value>
        /// <example>
        /// This example demonstrates how to set the tool tip text for toolbar back icon.
        /// <code lang="XAML">
        ///     <toolbar:SfOverlayToolbar BackIconToolTipText="Back" />
        /// </code>
        /// <code lang="C#">
        ///     toolbar.BackIconToolTipText = "Back";
        /// </code>
        /// </example>
        public string BackIconToolTipText
        {
            get { return (string)GetValue(BackIconToolTipTextProperty); }
            set { SetValue(BackIconToolTipTextProperty, value); }
        }

        #endregion
        #region Internal Methods

        public void OnTouch(PointerEventArgs e)
        {
            // Without a back icon every touch is ignored, including releases, so an open tooltip
            // is not closed here.
            if (BackIcon == null)
            {
                return;
            }

            var touchPoint = new Point(e.TouchPoint.X, e.TouchPoint.Y);
            bool isTouched = BackIcon.Bounds.Contains(touchPoint);

            // A press only counts when it lands inside the back icon's bounds.
            if (e.Action == PointerActions.Pressed && isTouched)
            {
                this.isPressed = true;
            }

            if (e.Action == PointerActions.Released)
            {
                if (this.isPressed)
                {
                    this.OnBackIconTapped();
                    this.isPressed = false;
                }

                // Every release closes the tooltip, whether or not the back action ran.
                this.UpdatePopup(false);
            }
        }

        internal void UpdatePopup(bool isShown)
        {
            // Passing false hides the tooltip, closes the popup and clears the flag. Passing true
            // shows the tooltip only when it is not already open.
            if (this.tooltip != null && this.popup != null && !isShown)
            {
                this.tooltip.Hide();
                this.popup.IsOpen = false;
                this.IsTooltipOpen = false;
            }
            else if (this.popup != null && !this.IsTooltipOpen)
            {
                // An empty or null BackIconToolTipText means no tooltip is shown, as does a
                // missing back icon or toolbar layout.
                if (this.tooltipView != null && this.tooltip != null
                    && this.ToolbarLayout != null && BackIcon != null && !string.IsNullOrEmpty(this.BackIconToolTipText))
                {
                    // The style is copied from ToolTipSettings on each show, so changes to the
                    // settings apply the next time the tooltip opens.
                    this.tooltip.Position = ToolbarHelper.GetTooltipPosition(this);
                    this.tooltip.Background = this.ToolTipSettings.Background;
                    this.tooltipView.TextColor = this.ToolTipSettings.TextStyle.TextColor;
                    this.tooltipView.FontSize = this.ToolTipSettings.TextStyle.FontSize;
                    this.tooltipView.FontFamily = this.ToolTipSettings.TextStyle.FontFamily;
                    this.tooltipView.FontAttributes = this.ToolTipSettings.TextStyle.FontAttributes;
                    this.tooltipView.FontAutoScalingEnabled = this.ToolTipSettings.TextStyle.FontAutoScalingEnabled;

                    string toolTipText = this.BackIconToolTipText!;
                    this.tooltipView.Text = toolTipText;
                    ToolbarHelper.ShowTooltip(toolTipText, this.tooltip, this.popup, BackIcon!, this);
                    this.IsTooltipOpen = true;
                }
            }
        }
        #endregion
        #region Overriden methods

        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            canvas.SaveState();

            // Nothing is drawn without a back icon or with a template icon. State is restored
            // before the early return to keep save and restore balanced.
            if (this.BackIcon == null || this.BackIconTemplate != null)
            {
                canvas.RestoreState();
                return;
            }

            bool isHorizontal = this.Orientation == ToolbarOrientation.Horizontal;
            // The margin centres a 28-long line across the toolbar. For example, a horizontal
            // height of 48 gives (48 - 28) / 2 = 10, so the line runs from Y + 10 for 28 units.
            // Sizes below 28 clamp the margin to 0 and the line fills the height.
            var margin = ((isHorizontal ? dirtyRect.Height : dirtyRect.Width) - SeparatorSize) / 2.0f;
            margin = margin < 0 ? 0 : margin;
            canvas.FillColor = this.DividedLineStroke;
            var strokeThickness = (float)this.DividedLineStrokeThickness;

            if (isHorizontal)
            {
                var isRTL = ((IToolbar)this).IsRTL;

                if (this.BackIconAlignment == OverlayToolbarBackIconPosition.Start)
                {
                    // In left-to-right layouts Start puts the line just past the icon area at X +
                    // 56. In right-to-left layouts Start is the right edge, so with width 400 and
                    // thickness 1 the line sits at 400 - 56 - 1 = 343.
                    canvas.FillRectangle(isRTL ? dirtyRect.Width - BackButtonAreaSize - strokeThickness : dirtyRect.X + BackButtonAreaSize, dirtyRect.Y + margin, strokeThickness, dirtyRect.Height - 2 * margin);
                }
                else
                {
                    // End mirrors Start: the line goes near the right edge in left-to-right
                    // layouts and at X + 56 in right-to-left ones.
                    canvas.FillRectangle(isRTL ? dirtyRect.X + BackButtonAreaSize : dirtyRect.Width - BackButtonAreaSize - strokeThickness, dirtyRect.Y + margin, strokeThickness, dirtyRect.Height - 2 * margin);
                }
            }
            else
            {
                if (this.BackIconAlignment == OverlayToolbarBackIconPosition.Start)
                {
                    // When vertical, the line runs across the width, 56 below the top for Start or
                    // 56 above the bottom for End, inset by the margin on both sides.
                    canvas.FillRectangle(dirtyRect.X + margin, dirtyRect.Y + BackButtonAreaSize, dirtyRect.Width - 2 * margin, strokeThickness);
                }
                else
                {
                    canvas.FillRectangle(dirtyRect.X + margin, dirtyRect.Height - BackButtonAreaSize - strokeThickness, dirtyRect.Width - 2 * margin, strokeThickness);
                }
            }

            canvas.RestoreState();
        }

        protected override void OnHandlerChanged()
        {
            base.OnHandlerChanged();
            // Each handler change calls CreateBackIcon; for the built-in icon it returns early
            // when one already exists.
            this.CreateBackIcon();
        }

        #endregion
        #region Private method

        private static void OnBackIconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var toolbar = bindable as SfOverlayToolbar;
            if (toolbar == null)
            {
                return;
            }

            // The icon is recoloured only when BackIcon is an SfIconButton and the new value is a
            // Color; otherwise nothing happens.
            if (toolbar.BackIcon is SfIconButton sfIconButton && newValue is Color backgroundColor)
            {
                sfIconButton.UpdateIconColor(backgroundColor);
            }
        }

        private static void OnOverlayBackButtonPositionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var toolbar = bindable as SfOverlayToolbar;
            if (toolbar == null)
            {
                return;
            }

            toolbar.InvalidateMeasure();
            toolbar.InvalidateDrawable();
        }

        /// <summary>
        /// Called when the BackIconTemplate is changed.
        /// </summary>
        /// <param name="bindable">bindable as SfOverlayToolbar.</param>
        /// <param name="oldValue">old DataTemplate value.</param>
        /// <param name="newValue">new DataTemplate.</param>
        private static void OnOverlayBackIconTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sfToolbar = bindable as SfOverlayToolbar;
            if (sfToolbar == null)
            {
                return;
            }

            // The old icon is removed and cleared first; otherwise the no-template branch of
            // CreateBackIcon would return early and keep the stale icon.
            if (sfToolbar.BackIcon != null)
            {
                sfToolbar.Children.Remove(sfToolbar.BackIcon);
                sfToolbar.BackIcon = null;
            }

            sfToolbar.CreateBackIcon();
            sfToolbar.InvalidateMeasure();
            sfToolbar.InvalidateDrawable();
        }

        private void CreateBackIcon()
        {
            bool isHorizontal = this.Orientation == ToolbarOrientation.Horizontal;

            // The built-in icon is made once; if one exists it is kept, so a colour change goes
            // through OnBackIconColorChanged rather than a rebuild.
            if (this.BackIconTemplate == null)
            {
                if (this.BackIcon != null)
                {
                    return;
                }

                var iconColor = this.BackIconColor;
                var textStyle = new TextStyle()
                {
                    TextColor = iconColor,
                    FontSize = 24
                };

                var backIconFont = isHorizontal ? SfIcon.ArrowLeft : SfIcon.ArrowUp;
                // This accessibility node runs the same back action as a tap when it is clicked.
                var itemNode = new SemanticsNode
                {
                    Id = 0,
                    Text = "Backward",
                    IsTouchEnabled = true,
                    OnClick = (backwardButtonNode) =>
                    {
                        this.OnBackIconTapped();
                    }
                };

                //To show selection in overlay back button.
                var shell = new SfIconView(backIconFont, textStyle, string.Empty, iconColor, iconColor, isHidden: false, isSelected: false, iconFontFamilyMapper: null, shouldShowBorder: false, itemNode, null)
                {
                    SelectionCornerRadius = 24
                }; 

                // The built-in button is 40x40, inside the 56-deep area that OnDraw leaves before
                // the divider.
                this.BackIcon = new ToolbarIconButton(shell, "OverlayButton", this, true, true, true)
                {
                    WidthRequest = 40,
                    HeightRequest = 40
                };
            }
            else
            {
                var templateView = ToolbarHelper.CreateTemplateView(this.BackIconTemplate, this.MainToolbarItems);

                // Each requested size of the template view is capped at 56, and smaller ones are
                // kept; for example, 64 becomes 56 and 32 stays 32.
                templateView.WidthRequest = templateView.WidthRequest > 56 ? 56 : templateView.WidthRequest;
                templateView.HeightRequest = templateView.HeightRequest > 56 ? 56 : templateView.HeightRequest;

                // The wrapper is always 56x56, filling the area reserved beside the divider.
                this.BackIcon = new ToolbarIconButton(templateView, "OverlayButton", this, true, true, true)
                {
                    WidthRequest = 56,
                    HeightRequest = 56,
                };
            }
        }

        private void OnBackIconTapped()
        {
            this.UpdatePopup(false);
            // The tooltip is closed first, so it is not left showing for a hidden toolbar.
            this.IsVisible = false; //hides the overlay toolbar.
        }
        #endregion
    }
}
