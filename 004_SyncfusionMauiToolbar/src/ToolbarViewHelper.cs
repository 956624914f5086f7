using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Drawing and text measuring for the toolbar's drawn item views.
    /// </summary>
    internal static class ToolbarViewHelper
    {
        /// <summary>
        /// The average width of a character, as a share of the font size.
        /// </summary>
        private const double CharacterWidthRatio = 0.55;

        /// <summary>
        /// The height of a line of text, as a share of the font size.
        /// </summary>
        private const double LineHeightRatio = 1.2;

        /// <summary>
        /// The corner radius of the selection and hover fills.
        /// </summary>
        private const float CornerRadius = 4;

        private const string Ellipsis = "...";

        /// <summary>
        /// The color of a solid brush, the first stop of a gradient, or transparent.
        /// </summary>
        internal static Color BrushToColorConverter(Brush brush)
        {
            return brush switch
            {
                SolidColorBrush solid => solid.Color,
                GradientBrush gradient when gradient.GradientStops.Count > 0 => gradient.GradientStops[0].Color,
                _ => Colors.Transparent,
            };
        }

        internal static void DrawSelection(ICanvas canvas, RectF dirtyRect, SfToolbarItem item)
        {
            canvas.FillColor = item.SelectionHighlightColor;
            canvas.FillRoundedRectangle(dirtyRect, CornerRadius);
        }

        /// <summary>
        /// The hover fill is the selection color at half its opacity.
        /// </summary>
        internal static void DrawHover(ICanvas canvas, RectF dirtyRect, SfToolbarItem item)
        {
            canvas.FillColor = item.SelectionHighlightColor.WithAlpha(item.SelectionHighlightColor.Alpha / 2);
            canvas.FillRoundedRectangle(dirtyRect, CornerRadius);
        }

        internal static void DrawText(ICanvas canvas, string text, ToolbarTextStyle textStyle, Rect frame, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            canvas.FontColor = textStyle.TextColor;
            canvas.FontSize = (float)textStyle.FontSize;
            canvas.Font = new Microsoft.Maui.Graphics.Font(
                textStyle.FontFamily,
                textStyle.FontAttributes.HasFlag(FontAttributes.Bold) ? FontWeights.Bold : FontWeights.Normal,
                textStyle.FontAttributes.HasFlag(FontAttributes.Italic) ? FontStyleType.Italic : FontStyleType.Normal);
            canvas.DrawString(text, (float)frame.X, (float)frame.Y, (float)frame.Width, (float)frame.Height, horizontalAlignment, verticalAlignment);
        }

        /// <summary>
        /// The size of one line of text. There is no platform text measuring here, so it is estimated
        /// from the font size: a character is 0.55 of it wide (a tenth more in bold), a line 1.2 of it high.
        /// </summary>
        internal static Size GetTextSize(string text, ToolbarTextStyle textStyle)
        {
            if (string.IsNullOrEmpty(text))
            {
                return Size.Zero;
            }

            var fontSize = textStyle.FontSize;
            var characterWidth = fontSize * CharacterWidthRatio * (textStyle.FontAttributes.HasFlag(FontAttributes.Bold) ? 1.1 : 1);
            return new Size(text.Length * characterWidth, fontSize * LineHeightRatio);
        }

        internal static bool IsTextPositionTopOrBottom(SfToolbarItem item)
        {
            return item.TextPosition == ToolbarItemTextPosition.Top || item.TextPosition == ToolbarItemTextPosition.Bottom;
        }

        /// <summary>
        /// The text as it fits the width: whole, or cut and ended with "...", or empty when not even
        /// one character and the dots fit.
        /// </summary>
        internal static string TrimText(string text, double width, ToolbarTextStyle textStyle)
        {
            if (string.IsNullOrEmpty(text) || GetTextSize(text, textStyle).Width <= width)
            {
                return text;
            }

            for (int length = text.Length - 1; length > 0; length--)
            {
                var trimmed = text.Substring(0, length) + Ellipsis;
                if (GetTextSize(trimmed, textStyle).Width <= width)
                {
                    return trimmed;
                }
            }

            return string.Empty;
        }
    }
}
