/*
 * Fills and styles the step progress bar's tooltip bubble, then sizes it, places it in the bar and
 * shows or hides it. SetToolTipContent must run before Show, because GetToolTipSize measures
 * whichever content it set, either the template view or the styled label. Show stores the bounds
 * it was given, so InvalidateToolTipLayout can rebuild and re-place a visible tooltip without new
 * input.
 */
using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.ProgressBar.Internals;

namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// Where the tooltip was last placed, in the bar's coordinates.
    /// </summary>
    internal class ToolTipHelper
    {
        internal Rect TooltipRect { get; set; }
    }

    /// <summary>
    /// The tooltip bubble of the <see cref="SfStepProgressBar"/>: the step's ToolTipText (or the bar's ToolTipTemplate)
    /// in the look of the bar's ToolTipSettings, placed above the tapped step and kept inside the bar.
    /// </summary>
    internal class ToolTipView : Border
    {
        const double ContentPadding = 8;
        const double TargetGap = 4;
        const uint FadeLength = 150;
        readonly SfStepProgressBar stepProgressBar;
        readonly Label label = new Label();
        StepProgressBarItem? item;
        Rect ownerBounds;
        Rect targetBounds;

        internal ToolTipView(SfStepProgressBar stepProgressBar)
        {
            this.stepProgressBar = stepProgressBar;
            // Stays hidden until Show runs, and passes touches through to the steps underneath.
            IsVisible = false;
            InputTransparent = true;
            // Gives 8 units of padding left and right and 4 units top and bottom, which
            // GetToolTipSize adds to the content size.
            Padding = new Thickness(ContentPadding, ContentPadding / 2);
            StrokeShape = new RoundRectangle() { CornerRadius = 4 };
            Content = label;
        }

        internal ToolTipHelper Helper { get; } = new ToolTipHelper();

        internal void SetToolTipContent(StepProgressBarItem item)
        {
            this.item = item;
            var settings = stepProgressBar.ToolTipSettings;
            Background = settings?.Background;
            Stroke = settings?.Stroke != null ? new SolidColorBrush(settings.Stroke) : null;
            // The thickness is 1 only when a stroke color is set; GetToolTipSize counts it once on
            // each side.
            StrokeThickness = settings?.Stroke != null ? 1 : 0;
            if (stepProgressBar.ToolTipTemplate != null)
            {
                // The template view replaces the label, and the early return skips the label's
                // text styling.
                Content = StepProgressBarHelper.GetTemplateView(stepProgressBar.ToolTipTemplate, item, stepProgressBar);
                return;
            }

            label.Text = item.ToolTipText;
            StepView.ApplyTextStyle(label, settings?.TextStyle);

            // Puts the label back in case a template view was set earlier.
            Content = label;
        }

        /// <summary>
        /// Places the tooltip centered above the target (below it when there is no room above), inside the owner's width.
        /// </summary>
        internal void Show(Rect ownerBounds, Rect targetBounds, bool showWithAnimation)
        {
            this.ownerBounds = ownerBounds;
            this.targetBounds = targetBounds;
            var size = GetToolTipSize();
            // Example: a target centered at 100 with a 60-wide tooltip gives x = 70. In a 300-wide
            // owner, a center at 290 gives 260, which is clamped to 240. Math.Max stops the upper
            // bound from going below 0 when the tooltip is wider than the owner.
            var x = Math.Clamp(targetBounds.Center.X - (size.Width / 2), 0, Math.Max(0, ownerBounds.Width - size.Width));
            var y = targetBounds.Y - size.Height - TargetGap;
            // Example: a target at Y 10 with a 30-high tooltip gives -24, so the tooltip moves to
            // 4 below the target's bottom.
            if (y < 0)
            {
                y = targetBounds.Bottom + TargetGap;
            }

            Helper.TooltipRect = new Rect(x, y, size.Width, size.Height);
            AbsoluteLayout.SetLayoutBounds(this, Helper.TooltipRect);
            IsVisible = true;
            // Without a handler it skips the fade and sets the opacity directly.
            if (showWithAnimation && Handler != null)
            {
                Opacity = 0;
                _ = this.FadeToAsync(1, FadeLength);
            }
            else
            {
                Opacity = 1;
            }
        }

        internal void Hide(bool hideWithAnimation)
        {
            if (!IsVisible)
            {
                return;
            }

            if (hideWithAnimation && Handler != null)
            {
                // The continuation may run off the UI thread, so the visibility change is
                // dispatched back.
                this.FadeToAsync(0, FadeLength).ContinueWith(task => Dispatcher.Dispatch(() => IsVisible = false));
            }
            else
            {
                IsVisible = false;
            }
        }

        /// <summary>
        /// Applies changed tooltip settings to a tooltip that is showing.
        /// </summary>
        internal void InvalidateToolTipLayout()
        {
            // Reapplies only while the tooltip is showing, using the bounds saved by the last
            // Show.
            if (item != null && IsVisible)
            {
                SetToolTipContent(item);
                Show(ownerBounds, targetBounds, false);
            }
        }

        Size GetToolTipSize()
        {
            Size contentSize;
            if (Content is View view && view != label)
            {
                // A template view is sized only by its requests; an unset request of -1 counts as
                // 0.
                contentSize = new Size(Math.Max(view.WidthRequest, 0), Math.Max(view.HeightRequest, 0));
            }
            else
            {
                contentSize = StepProgressBarHelper.GetTextSize(null, label.Text, stepProgressBar.ToolTipSettings?.TextStyle ?? new StepTextStyle());
            }

            // Example: 50×14 text with a stroke gives 50+16+2 = 68 by 14+8+2 = 24.
            return new Size(contentSize.Width + Padding.HorizontalThickness + (StrokeThickness * 2), contentSize.Height + Padding.VerticalThickness + (StrokeThickness * 2));
        }
    }
}
