namespace Syncfusion.Maui.ProgressBar.Internals
{
    /// <summary>
    /// Where the parts of one step go inside its step view, in the step view's coordinates.
    /// </summary>
    internal readonly struct StepLayout
    {
        internal Rect Marker { get; init; }

        internal Rect PrimaryText { get; init; }

        internal Rect SecondaryText { get; init; }

        internal TextAlignment PrimaryAlignment { get; init; }

        internal TextAlignment SecondaryAlignment { get; init; }

        /// <summary>
        /// The connector to the next step; empty for the last step.
        /// </summary>
        internal Rect Track { get; init; }
    }

    /// <summary>
    /// Settings lookup, text measuring and step geometry shared by the <see cref="SfStepProgressBar"/> and its step views.
    /// </summary>
    internal static class StepProgressBarHelper
    {
        /// <summary>
        /// The room around a marker; the bar uses the same value.
        /// </summary>
        internal const double MarkerPadding = 8;

        /// <summary>
        /// The thickness of the connector between two steps.
        /// </summary>
        internal const double TrackThickness = 4;

        // Text is measured without a platform: an average glyph is this part of the font size wide,
        // and a line this many font sizes high.
        const double CharacterWidthFactor = 0.55;
        const double BoldWidthFactor = 1.1;
        const double LineHeightFactor = 1.2;

        /// <summary>
        /// The marker diameter for a StepSize; a negative size draws no marker.
        /// </summary>
        internal static double GetActualStepSize(double stepSize)
        {
            return stepSize > 0 ? stepSize : 0;
        }

        internal static StepSettings GetStepSettings(StepStatus status, SfStepProgressBar stepProgressBar)
        {
            return status switch
            {
                StepStatus.Completed => stepProgressBar.CompletedStepSettings!,
                StepStatus.InProgress => stepProgressBar.InProgressStepSettings!,
                _ => stepProgressBar.NotStartedStepSettings!,
            };
        }

        /// <summary>
        /// The size of the step's main label: its template view's requested size, or its measured text.
        /// </summary>
        internal static Size GetPrimaryTextSize(StepProgressBarItem item, StepTextStyle textStyle)
        {
            if (item.PrimaryCustomView != null)
            {
                return new Size(item.PrimaryCustomView.WidthRequest, item.PrimaryCustomView.HeightRequest);
            }

            return GetTextSize(item.PrimaryFormattedText, item.PrimaryText, textStyle);
        }

        /// <summary>
        /// The size of the step's second label: its template view's requested size, or its measured text.
        /// </summary>
        internal static Size GetSecondaryTextSize(StepProgressBarItem item, StepTextStyle textStyle)
        {
            if (item.SecondaryCustomView != null)
            {
                return new Size(item.SecondaryCustomView.WidthRequest, item.SecondaryCustomView.HeightRequest);
            }

            return GetTextSize(item.SecondaryFormattedText, item.SecondaryText, textStyle);
        }

        /// <summary>
        /// Measures a text line by line; formatted text takes each span's own font size and attributes where set.
        /// </summary>
        internal static Size GetTextSize(FormattedString? formattedText, string? text, StepTextStyle textStyle)
        {
            double width = 0, height = 0, lineWidth = 0, lineHeight = 0;
            bool hasText = false;
            void AddText(string value, double fontSize, FontAttributes attributes)
            {
                var lines = value.Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    if (i > 0)
                    {
                        width = Math.Max(width, lineWidth);
                        height += lineHeight;
                        lineWidth = 0;
                        lineHeight = 0;
                    }

                    var glyphWidth = fontSize * CharacterWidthFactor * ((attributes & FontAttributes.Bold) != 0 ? BoldWidthFactor : 1);
                    lineWidth += lines[i].TrimEnd('\r').Length * glyphWidth;
                    lineHeight = Math.Max(lineHeight, fontSize * LineHeightFactor);
                }

                hasText = true;
            }

            if (formattedText != null)
            {
                foreach (var span in formattedText.Spans)
                {
                    if (string.IsNullOrEmpty(span.Text))
                    {
                        continue;
                    }

                    var fontSize = span.IsSet(Span.FontSizeProperty) ? span.FontSize : textStyle.FontSize;
                    var attributes = span.IsSet(Span.FontAttributesProperty) ? span.FontAttributes : textStyle.FontAttributes;
                    AddText(span.Text, fontSize, attributes);
                }
            }
            else if (!string.IsNullOrEmpty(text))
            {
                AddText(text, textStyle.FontSize, textStyle.FontAttributes);
            }

            if (!hasText)
            {
                return Size.Zero;
            }

            width = Math.Max(width, lineWidth);
            height += lineHeight;
            return new Size(Math.Ceiling(width), Math.Ceiling(height));
        }

        /// <summary>
        /// The left of a step's marker in the bar, for a step placed at <paramref name="left"/>.
        /// </summary>
        internal static double GetMarkerXPosition(double left, Rect stepRect, double contentWidth, StepSettings settings, Size maximumPrimaryTextAreaSize, Size maximumSecondaryTextAreaSize, SfStepProgressBar stepProgressBar, StepProgressBarItem item)
        {
            return left + GetStepLayout(stepProgressBar, item, stepRect.Size, maximumPrimaryTextAreaSize, maximumSecondaryTextAreaSize, false).Marker.X;
        }

        /// <summary>
        /// The top of a step's marker inside its step view; the caller adds the step's own top.
        /// </summary>
        internal static double GetMarkerYPosition(double top, Rect stepRect, double contentWidth, StepSettings settings, Size maximumPrimaryTextAreaSize, Size maximumSecondaryTextAreaSize, SfStepProgressBar stepProgressBar, StepProgressBarItem item)
        {
            return GetStepLayout(stepProgressBar, item, stepRect.Size, maximumPrimaryTextAreaSize, maximumSecondaryTextAreaSize, false).Marker.Y;
        }

        /// <summary>
        /// Places the marker, the labels and the connector of one step inside a step view of the given size.
        /// It follows the step sizes the bar gives: with both text areas the second text goes before the marker
        /// and the main text after it (vertical) or above and below it (horizontal); with one text area it goes
        /// where LabelPosition says.
        /// </summary>
        internal static StepLayout GetStepLayout(SfStepProgressBar stepProgressBar, StepProgressBarItem item, Size size, Size maximumPrimaryTextAreaSize, Size maximumSecondaryTextAreaSize, bool isLastStep)
        {
            var settings = GetStepSettings(item.Status, stepProgressBar);
            var primary = GetPrimaryTextSize(item, settings.TextStyle!);
            var secondary = GetSecondaryTextSize(item, settings.TextStyle!);
            var contentWidth = GetActualStepSize(stepProgressBar.StepSize) + MarkerPadding;
            var spacing = stepProgressBar.LabelSpacing < 0 ? 0 : stepProgressBar.LabelSpacing;
            var halfPadding = MarkerPadding / 2;
            var isVertical = stepProgressBar.Orientation == StepProgressBarOrientation.Vertical;
            Rect marker, primaryRect = Rect.Zero, secondaryRect = Rect.Zero;
            TextAlignment primaryAlignment = TextAlignment.Start, secondaryAlignment = TextAlignment.Start;
            double trackStart;

            if (!maximumPrimaryTextAreaSize.IsZero && !maximumSecondaryTextAreaSize.IsZero)
            {
                if (isVertical)
                {
                    marker = new Rect(maximumSecondaryTextAreaSize.Width + spacing, halfPadding, contentWidth, contentWidth);
                    secondaryRect = new Rect(0, CenterOn(marker.Center.Y, secondary.Height), maximumSecondaryTextAreaSize.Width, secondary.Height);
                    primaryRect = new Rect(marker.Right + spacing, CenterOn(marker.Center.Y, primary.Height), maximumPrimaryTextAreaSize.Width, primary.Height);
                    secondaryAlignment = TextAlignment.End;
                    trackStart = marker.Bottom;
                }
                else
                {
                    var textWidth = Math.Max(primary.Width, secondary.Width);
                    marker = new Rect(contentWidth > textWidth ? 0 : (textWidth - contentWidth) / 2, maximumPrimaryTextAreaSize.Height + spacing, contentWidth, contentWidth);
                    primaryRect = new Rect(marker.Center.X - (primary.Width / 2), maximumPrimaryTextAreaSize.Height - primary.Height, primary.Width, primary.Height);
                    secondaryRect = new Rect(marker.Center.X - (secondary.Width / 2), marker.Bottom + spacing, secondary.Width, secondary.Height);
                    primaryAlignment = secondaryAlignment = TextAlignment.Center;
                    trackStart = marker.Right;
                }
            }
            else
            {
                // One text area (or none): the item's own text and the widest text of its kind.
                var showsPrimary = !maximumPrimaryTextAreaSize.IsZero;
                var text = showsPrimary ? primary : secondary;
                var area = showsPrimary ? maximumPrimaryTextAreaSize : maximumSecondaryTextAreaSize;
                var labelPosition = stepProgressBar.LabelPosition;
                var isTopOrBottom = labelPosition == LabelPosition.Top || labelPosition == LabelPosition.Bottom;
                Rect textRect;
                var alignment = TextAlignment.Start;
                if (isVertical && isTopOrBottom)
                {
                    var width = Math.Max(area.Width, contentWidth) + MarkerPadding;
                    alignment = TextAlignment.Center;
                    if (labelPosition == LabelPosition.Top)
                    {
                        textRect = new Rect((width - text.Width) / 2, halfPadding, text.Width, text.Height);
                        marker = new Rect((width - contentWidth) / 2, textRect.Bottom + spacing, contentWidth, contentWidth);
                        trackStart = marker.Bottom;
                    }
                    else
                    {
                        marker = new Rect((width - contentWidth) / 2, halfPadding, contentWidth, contentWidth);
                        textRect = new Rect((width - text.Width) / 2, marker.Bottom + spacing, text.Width, text.Height);
                        trackStart = textRect.Bottom;
                    }
                }
                else if (isVertical)
                {
                    if (labelPosition == LabelPosition.Start)
                    {
                        marker = new Rect(halfPadding + area.Width + spacing, halfPadding, contentWidth, contentWidth);
                        textRect = new Rect(halfPadding, CenterOn(marker.Center.Y, text.Height), area.Width, text.Height);
                        alignment = TextAlignment.End;
                    }
                    else
                    {
                        marker = new Rect(halfPadding, halfPadding, contentWidth, contentWidth);
                        textRect = new Rect(marker.Right + spacing, CenterOn(marker.Center.Y, text.Height), area.Width, text.Height);
                    }

                    trackStart = marker.Bottom;
                }
                else if (isTopOrBottom)
                {
                    var markerX = contentWidth > text.Width ? 0 : (text.Width - contentWidth) / 2;
                    alignment = TextAlignment.Center;
                    if (labelPosition == LabelPosition.Top)
                    {
                        marker = new Rect(markerX, area.Height + spacing, contentWidth, contentWidth);
                        textRect = new Rect(marker.Center.X - (text.Width / 2), area.Height - text.Height, text.Width, text.Height);
                    }
                    else
                    {
                        marker = new Rect(markerX, 0, contentWidth, contentWidth);
                        textRect = new Rect(marker.Center.X - (text.Width / 2), marker.Bottom + spacing, text.Width, text.Height);
                    }

                    trackStart = marker.Right;
                }
                else
                {
                    var height = Math.Max(area.Height, contentWidth);
                    if (labelPosition == LabelPosition.Start)
                    {
                        textRect = new Rect(0, (height - text.Height) / 2, text.Width, text.Height);
                        marker = new Rect(textRect.Right + spacing, (height - contentWidth) / 2, contentWidth, contentWidth);
                        trackStart = marker.Right;
                    }
                    else
                    {
                        marker = new Rect(0, (height - contentWidth) / 2, contentWidth, contentWidth);
                        textRect = new Rect(marker.Right + spacing, (height - text.Height) / 2, text.Width, text.Height);
                        trackStart = textRect.Right + halfPadding;
                    }
                }

                if (showsPrimary)
                {
                    primaryRect = textRect;
                    primaryAlignment = alignment;
                }
                else
                {
                    secondaryRect = textRect;
                    secondaryAlignment = alignment;
                }
            }

            var track = Rect.Zero;
            if (!isLastStep)
            {
                track = isVertical
                    ? new Rect(marker.Center.X - (TrackThickness / 2), trackStart, TrackThickness, Math.Max(0, size.Height - trackStart))
                    : new Rect(trackStart, marker.Center.Y - (TrackThickness / 2), Math.Max(0, size.Width - trackStart), TrackThickness);
            }

            return new StepLayout
            {
                Marker = marker,
                PrimaryText = primaryRect,
                SecondaryText = secondaryRect,
                PrimaryAlignment = primaryAlignment,
                SecondaryAlignment = secondaryAlignment,
                Track = track,
            };
        }

        /// <summary>
        /// Makes the view of a template (or of the template a selector picks) with the step item as its binding context.
        /// </summary>
        internal static View? GetTemplateView(DataTemplate template, StepProgressBarItem item, SfStepProgressBar stepProgressBar)
        {
            var selectedTemplate = template is DataTemplateSelector selector ? selector.SelectTemplate(item, stepProgressBar) : template;
            var view = selectedTemplate?.CreateContent() as View;
            if (view != null)
            {
                view.BindingContext = item;
            }

            return view;
        }

        static double CenterOn(double center, double length)
        {
            return Math.Max(0, center - (length / 2));
        }
    }
}
