/*
 * Builds and draws the view of one step of the bar. Measure and arrange place the label, marker
 * and connector children in rectangles that StepProgressBarHelper.GetStepLayout computes from the
 * view's size, and OnDraw paints the marker shape and content in the look of the step's status.
 * The constructor creates the connector unless the step is last, then builds the labels and marker
 * view. Later, the bar's Update calls either set a child property directly or invalidate measure
 * and drawing. Children are swapped only through ReplaceChild, which keeps the view fields
 * matching the actual children. A tap is passed back to the bar through IStepProgressBar.
 */
using Syncfusion.Maui.Core;
using Syncfusion.Maui.ProgressBar.Internals;

namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// The view of one step of the <see cref="SfStepProgressBar"/>. It draws the step marker (shape, fill, outline and
    /// content for the step's status), shows the step's labels, image or template views, and holds the connector
    /// (<see cref="SfLinearProgressBar"/>) that leads to the next step. A tap raises the bar's StepTapped event.
    /// </summary>
    internal class StepView : SfView
    {
        /// <summary>
        /// The owning bar. Its templates, sizes, orientation and stroke width are read again on
        /// every update, measure and draw rather than stored here.
        /// </summary>
        readonly SfStepProgressBar stepProgressBar;
        /// <summary>
        /// Zero-based position of the step. The Numeral content draws index + 1, so the step at
        /// index 2 shows "3".
        /// </summary>
        readonly int index;
        /// <summary>
        /// The last step gets no connector. The flag is also passed to every layout computation.
        /// </summary>
        readonly bool isLastStep;
        /// <summary>
        /// Text area sizes passed to every GetStepLayout call. They change only through
        /// UpdateStepViewTextAreaSize.
        /// </summary>
        Size maximumPrimaryTextAreaSize;
        Size maximumSecondaryTextAreaSize;
        /// <summary>
        /// Labels made by GetLabelView, kept apart from primaryView and secondaryView so alignment
        /// and text style can still reach them. They stay null until some text is first shown and
        /// are kept for reuse when the text is cleared.
        /// </summary>
        Label? primaryLabel;
        Label? secondaryLabel;
        /// <summary>
        /// The views currently added for each text: a label, a template view, or null when there is
        /// nothing to show.
        /// </summary>
        View? primaryView;
        View? secondaryView;
        /// <summary>
        /// The template view or image shown in the marker. It is null when OnDraw draws the content
        /// itself.
        /// </summary>
        View? markerView;

        internal StepView(SfStepProgressBar stepProgressBar, StepProgressBarItem stepProgressBarItem, int index, Size maximumPrimaryTextAreaSize, Size maximumSecondaryTextAreaSize, bool isLastStep)
        {
            this.stepProgressBar = stepProgressBar;
            this.index = index;
            this.isLastStep = isLastStep;
            this.maximumPrimaryTextAreaSize = maximumPrimaryTextAreaSize;
            this.maximumSecondaryTextAreaSize = maximumSecondaryTextAreaSize;
            StepProgressBarItem = stepProgressBarItem;
            // Keeps the marker painted in OnDraw beneath the child views, so an image or template
            // view appears on top of it.
            DrawingOrder = DrawingOrder.BelowContent;

            // The connector is created and configured before the labels. Its update methods return
            // early while ProgressBar is null, so they only take effect after this assignment. The
            // initial fill uses the InProgress status's progress color.
            if (!isLastStep)
            {
                ProgressBar = new SfLinearProgressBar();
                UpdateAnimationDuration();
                UpdateProgressBarBackground();
                UpdateProgressBarOrientation();
                UpdateProgressColor(StepStatus.InProgress);
                Add(ProgressBar);
            }

            UpdatePrimaryText();
            UpdateSecondaryText();
            UpdateImageSource();
            // Any tap on the step, labels included, runs OnTapped. The labels and image are
            // created InputTransparent so that taps reach this view.
            GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(OnTapped) });
        }

        /// <summary>
        /// Gets the step item this view shows.
        /// </summary>
        internal StepProgressBarItem StepProgressBarItem { get; }

        /// <summary>
        /// Gets the connector to the next step; null for the last step.
        /// </summary>
        internal SfLinearProgressBar? ProgressBar { get; private set; }

        internal void RemoveStepViewChildren()
        {
            // Clear detaches every child. Nulling the fields afterwards stops later ReplaceChild
            // calls from removing views that are no longer children, and turns the connector
            // update methods into no-ops.
            Clear();
            primaryView = secondaryView = markerView = null;
            primaryLabel = secondaryLabel = null;
            ProgressBar = null;
        }

        internal void UpdateAnimationDuration()
        {
            if (ProgressBar != null)
            {
                ProgressBar.AnimationDuration = stepProgressBar.ProgressAnimationDuration;
            }
        }

        /// <summary>
        /// Shows the step template's view in the marker, or else the item's image, or else nothing (the content is drawn).
        /// </summary>
        internal void UpdateImageSource()
        {
            // Starts from the current marker view so an existing template view or image can be
            // reused. With a template set, an Image is replaced by a new template view, but a
            // template view that is already present is kept as it is.
            View? view = markerView;
            if (stepProgressBar.StepTemplate != null)
            {
                if (view == null || view is Image)
                {
                    view = StepProgressBarHelper.GetTemplateView(stepProgressBar.StepTemplate, StepProgressBarItem, stepProgressBar);
                }
            }
            else if (StepProgressBarItem.ImageSource != null)
            {
                // Reuses the existing Image when there is one and only swaps its Source.
                // ReplaceChild then sees the same reference and does nothing.
                var image = view as Image ?? new Image() { Aspect = Aspect.AspectFit, InputTransparent = true };
                image.Source = StepProgressBarItem.ImageSource;
                view = image;
            }
            else
            {
                view = null;
            }

            ReplaceChild(ref markerView, view);
        }

        internal void UpdateLabelPosition()
        {
            UpdateStepViewLayout();
        }

        internal void UpdatePrimaryText()
        {
            // The item's custom view is used only while the bar has a PrimaryTextTemplate.
            // Otherwise the text or formatted text is shown in a label.
            var customView = stepProgressBar.PrimaryTextTemplate != null ? StepProgressBarItem.PrimaryCustomView : null;
            ReplaceChild(ref primaryView, GetLabelView(customView, StepProgressBarItem.PrimaryFormattedText, StepProgressBarItem.PrimaryText, ref primaryLabel));
        }

        internal void UpdatePrimaryFormattedText()
        {
            UpdatePrimaryText();
        }

        internal void UpdateSecondaryText()
        {
            var customView = stepProgressBar.SecondaryTextTemplate != null ? StepProgressBarItem.SecondaryCustomView : null;
            ReplaceChild(ref secondaryView, GetLabelView(customView, StepProgressBarItem.SecondaryFormattedText, StepProgressBarItem.SecondaryText, ref secondaryLabel));
        }

        internal void UpdateSecondaryFormattedText()
        {
            UpdateSecondaryText();
        }

        internal void UpdateProgressBarBackground()
        {
            if (ProgressBar != null)
            {
                ProgressBar.TrackFill = stepProgressBar.ProgressBarBackground;
            }
        }

        internal void UpdateProgressBarOrientation()
        {
            if (ProgressBar != null)
            {
                ProgressBar.IsVertical = stepProgressBar.Orientation == StepProgressBarOrientation.Vertical;
                // The connector is asked to redraw so the new orientation is painted straight
                // away.
                ProgressBar.InvalidateDrawable();
            }
        }

        /// <summary>
        /// The connector's length follows the text sizes and the label position, so it is placed again.
        /// </summary>
        internal void UpdateProgressBarWidth()
        {
            UpdateStepViewLayout();
        }

        /// <summary>
        /// Colors the connector with the progress color of the given status.
        /// </summary>
        internal void UpdateProgressColor(StepStatus status)
        {
            if (ProgressBar != null)
            {
                // The fill comes from the StepSettings chosen for the given status, which is not
                // necessarily the item's own status.
                ProgressBar.ProgressFill = StepProgressBarHelper.GetStepSettings(status, stepProgressBar).ProgressColor;
            }
        }

        internal void UpdateProgressValue(double value)
        {
            if (ProgressBar != null)
            {
                ProgressBar.Progress = value;
            }
        }

        internal void UpdateStepView()
        {
            UpdateImageSource();
            InvalidateDrawable();
        }

        internal void UpdateStepViewLayout()
        {
            InvalidateMeasure();
            InvalidateDrawable();
        }

        internal void UpdateStepViewTextAreaSize(Size maximumPrimaryTextAreaSize, Size maximumSecondaryTextAreaSize)
        {
            this.maximumPrimaryTextAreaSize = maximumPrimaryTextAreaSize;
            this.maximumSecondaryTextAreaSize = maximumSecondaryTextAreaSize;
            UpdateStepViewLayout();
        }

        /// <summary>
        /// Gives the labels the text style of the given status.
        /// </summary>
        internal void UpdateTextStyle(StepStatus status)
        {
            var textStyle = StepProgressBarHelper.GetStepSettings(status, stepProgressBar).TextStyle;
            // A status with no text style leaves the labels exactly as they are.
            if (textStyle == null)
            {
                return;
            }

            ApplyTextStyle(primaryLabel, textStyle);
            ApplyTextStyle(secondaryLabel, textStyle);
        }

        /// <inheritdoc/>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            // The bar gives each step its exact size.
            var size = new Size(double.IsFinite(widthConstraint) ? widthConstraint : 0, double.IsFinite(heightConstraint) ? heightConstraint : 0);
            // An infinite constraint becomes 0, so an unconstrained measure reports a zero size.
            // The layout is rebuilt from the size on each measure and again on arrange.
            var layout = GetLayout(size);
            MeasureChild(primaryView, layout.PrimaryText);
            MeasureChild(secondaryView, layout.SecondaryText);
            // The marker child gets a square centred on the layout's marker area, sized by
            // GetMarkerViewRect.
            MeasureChild(markerView, GetMarkerViewRect(layout));
            MeasureChild(ProgressBar, layout.Track);
            return size;
        }

        /// <inheritdoc/>
        protected override Size ArrangeContent(Rect bounds)
        {
            var layout = GetLayout(bounds.Size);
            // The text alignment chosen by the layout is applied before arranging. Template views
            // receive only their rectangle.
            if (primaryLabel != null)
            {
                primaryLabel.HorizontalTextAlignment = layout.PrimaryAlignment;
            }

            if (secondaryLabel != null)
            {
                secondaryLabel.HorizontalTextAlignment = layout.SecondaryAlignment;
            }

            // Layout rectangles are relative to this view, so ArrangeChild shifts each one by the
            // bounds origin.
            ArrangeChild(primaryView, layout.PrimaryText, bounds);
            ArrangeChild(secondaryView, layout.SecondaryText, bounds);
            ArrangeChild(markerView, GetMarkerViewRect(layout), bounds);
            ArrangeChild(ProgressBar, layout.Track, bounds);
            return bounds.Size;
        }

        /// <summary>
        /// Draws the marker in the look of the step's status: the shape filled with Background and outlined with
        /// Stroke at StepStrokeWidth, and inside it the content (number, tick, cross or dot) in ContentFillColor.
        /// A step template draws the marker itself, and an image replaces the content.
        /// </summary>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            var stepSize = (float)StepProgressBarHelper.GetActualStepSize(stepProgressBar.StepSize);
            // A step template replaces the drawn marker entirely, and a step size of zero or less
            // draws nothing.
            if (stepProgressBar.StepTemplate != null || stepSize <= 0)
            {
                return;
            }

            var settings = StepProgressBarHelper.GetStepSettings(StepProgressBarItem.Status, stepProgressBar);
            var center = GetLayout(new Size(Width, Height)).Marker.Center;
            // A square of stepSize centred on the layout's marker. For example, centre (40,20)
            // with size 24 gives the rectangle (28,8,24,24).
            var shape = new RectF((float)center.X - (stepSize / 2), (float)center.Y - (stepSize / 2), stepSize, stepSize);
            var isCircle = settings.ShapeType == StepShapeType.Circle;

            // Saving and restoring the canvas state keeps the fill, stroke and font settings
            // changed here from carrying over.
            canvas.SaveState();
            if (settings.Background != null)
            {
                canvas.SetFillPaint(settings.Background, shape);
                if (isCircle)
                {
                    canvas.FillEllipse(shape);
                }
                else
                {
                    canvas.FillRectangle(shape);
                }
            }

            var strokeWidth = stepProgressBar.StepStrokeWidth;
            if (settings.Stroke != null && strokeWidth > 0)
            {
                // Insetting by half the stroke width keeps the outline inside the shape. With
                // width 2 on a 24-wide square, the path sits 1 in from each edge and the stroke
                // covers exactly 0 to 24.
                var outline = shape.Inflate(-strokeWidth / 2f, -strokeWidth / 2f);
                canvas.StrokeColor = settings.Stroke;
                canvas.StrokeSize = strokeWidth;
                if (isCircle)
                {
                    canvas.DrawEllipse(outline);
                }
                else
                {
                    canvas.DrawRectangle(outline);
                }
            }

            // An image takes the place of the content, so the number, tick, cross or dot is drawn
            // only when there is no image.
            if (StepProgressBarItem.ImageSource == null)
            {
                DrawContent(canvas, settings, shape);
            }

            canvas.RestoreState();
        }

        void DrawContent(ICanvas canvas, StepSettings settings, RectF shape)
        {
            // The content size is clamped to between 0 and the shape's width. A StepContentSize of
            // 30 in a 24-wide shape gives 24, and a negative size gives 0, which draws nothing.
            var size = (float)Math.Min(Math.Max(stepProgressBar.StepContentSize, 0), shape.Width);
            if (size <= 0)
            {
                return;
            }

            var center = shape.Center;
            var content = new RectF(center.X - (size / 2), center.Y - (size / 2), size, size);
            // Maps fractions of the content square to canvas points. With content at (30,10) and
            // size 20, At(0.4, 0.8) is (38,26).
            PointF At(float x, float y) => new PointF(content.X + (content.Width * x), content.Y + (content.Height * y));
            canvas.StrokeColor = settings.ContentFillColor;
            canvas.FillColor = settings.ContentFillColor;
            canvas.FontColor = settings.ContentFillColor;
            // The line width scales with the content but never drops below 1.5. A size of 16 gives
            // 2.
            canvas.StrokeSize = Math.Max(1.5f, size / 8);
            canvas.StrokeLineCap = LineCap.Round;
            switch (settings.ContentType)
            {
                case StepContentType.Numeral:
                    canvas.FontSize = size;
                    // The number is centred in the whole shape, with a font size equal to the
                    // content size. Content types not listed below draw nothing.
                    canvas.DrawString((index + 1).ToString(), shape, HorizontalAlignment.Center, VerticalAlignment.Center);
                    break;
                case StepContentType.Tick:
                    var tick = new PathF(At(0.15f, 0.55f));
                    tick.LineTo(At(0.4f, 0.8f));
                    tick.LineTo(At(0.85f, 0.25f));
                    canvas.DrawPath(tick);
                    break;
                case StepContentType.Cross:
                    canvas.DrawLine(At(0.2f, 0.2f), At(0.8f, 0.8f));
                    canvas.DrawLine(At(0.8f, 0.2f), At(0.2f, 0.8f));
                    break;
                case StepContentType.Dot:
                    canvas.FillCircle(center, size / 4);
                    break;
            }
        }

        StepLayout GetLayout(Size size)
        {
            return StepProgressBarHelper.GetStepLayout(stepProgressBar, StepProgressBarItem, size, maximumPrimaryTextAreaSize, maximumSecondaryTextAreaSize, isLastStep);
        }

        /// <summary>
        /// A step template fills the marker's shape; an image fills the content area inside it.
        /// </summary>
        Rect GetMarkerViewRect(StepLayout layout)
        {
            // An image is sized to the smaller of StepContentSize and StepSize, while a template
            // view gets the full actual step size. A negative result is clamped to 0.
            var size = markerView is Image ? Math.Min(stepProgressBar.StepContentSize, stepProgressBar.StepSize) : StepProgressBarHelper.GetActualStepSize(stepProgressBar.StepSize);
            size = Math.Max(size, 0);
            var center = layout.Marker.Center;
            return new Rect(center.X - (size / 2), center.Y - (size / 2), size, size);
        }

        View? GetLabelView(View? customView, FormattedString? formattedText, string? text, ref Label? label)
        {
            // The order of precedence is template view, then formatted text, then plain text. When
            // neither text is set the method returns null, and ReplaceChild removes the label from
            // the view.
            if (customView != null)
            {
                return customView;
            }

            if (formattedText == null && text == null)
            {
                return null;
            }

            if (label == null)
            {
                label = new Label() { InputTransparent = true };
                // The status text style is applied only when the label is created. Later status
                // changes reach the label through UpdateTextStyle.
                ApplyTextStyle(label, StepProgressBarHelper.GetStepSettings(StepProgressBarItem.Status, stepProgressBar).TextStyle);
            }

            if (formattedText != null)
            {
                label.FormattedText = formattedText;
            }
            else
            {
                // FormattedText takes precedence over Text in a MAUI Label, so it is cleared for
                // the plain text to show.
                label.FormattedText = null;
                label.Text = text;
            }

            return label;
        }

        internal static void ApplyTextStyle(Label? label, StepTextStyle? textStyle)
        {
            if (label == null || textStyle == null)
            {
                return;
            }

            label.TextColor = textStyle.TextColor;
            label.FontSize = textStyle.FontSize;
            label.FontFamily = textStyle.FontFamily;
            label.FontAttributes = textStyle.FontAttributes;
        }

        void ReplaceChild(ref View? current, View? next)
        {
            // Returning on the same reference avoids removing and re-adding a reused view, such as
            // the Image kept by UpdateImageSource.
            if (current == next)
            {
                return;
            }

            if (current != null)
            {
                Remove(current);
            }

            current = next;
            if (next != null)
            {
                Add(next);
            }
        }

        static void MeasureChild(IView? child, Rect rect)
        {
            child?.Measure(rect.Width, rect.Height);
        }

        static void ArrangeChild(IView? child, Rect rect, Rect bounds)
        {
            child?.Arrange(new Rect(bounds.X + rect.X, bounds.Y + rect.Y, rect.Width, rect.Height));
        }

        void OnTapped()
        {
            IStepProgressBar owner = stepProgressBar;
            owner.OnStepTapped(new StepTappedEventArgs() { StepItem = StepProgressBarItem });
            // The tapped event is raised first. The tooltip is then shown only when the bar's
            // ShowToolTip is on.
            if (stepProgressBar.ShowToolTip)
            {
                owner.ShowTooltip(StepProgressBarItem, true);
            }
        }
    }
}
