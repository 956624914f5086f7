// Stand-in for the vendor's SfIconView (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// Draws one icon as a Unicode glyph (there is no vendor icon font here) in IconColor, centred, on a
    /// HighlightColor fill with rounded corners while selected.
    /// </summary>
    public class SfIconView : SfView
    {
        readonly SfIcon icon;
        readonly TextStyle textStyle;
        readonly bool isSelected;
        readonly bool shouldShowBorder;
        Color iconColor;

        public SfIconView(SfIcon icon, TextStyle textStyle, string text, Color iconColor, Color highlightTextColor, bool isHidden, bool isSelected, object? iconFontFamilyMapper, bool shouldShowBorder, SemanticsNode semanticsNode, object? tag)
        {
            this.icon = icon;
            this.textStyle = textStyle;
            this.iconColor = iconColor;
            this.isSelected = isSelected;
            this.shouldShowBorder = shouldShowBorder;
            HighlightTextColor = highlightTextColor;
            IsVisible = !isHidden;
            DrawingOrder = DrawingOrder.BelowContent;
        }

        public Color IconColor
        {
            get => iconColor;
            set
            {
                iconColor = value;
                InvalidateDrawable();
            }
        }

        public Color HighlightColor { get; set; } = Colors.Transparent;

        public Color HighlightTextColor { get; set; }

        public double SelectionCornerRadius { get; set; }

        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            canvas.SaveState();
            if (isSelected)
            {
                canvas.FillColor = HighlightColor;
                canvas.FillRoundedRectangle(dirtyRect, (float)SelectionCornerRadius);
            }

            if (shouldShowBorder)
            {
                canvas.StrokeColor = IconColor;
                canvas.DrawRoundedRectangle(dirtyRect, (float)SelectionCornerRadius);
            }

            canvas.FontColor = isSelected ? HighlightTextColor : IconColor;
            canvas.FontSize = (float)textStyle.FontSize;
            canvas.DrawString(Glyph(icon), dirtyRect, HorizontalAlignment.Center, VerticalAlignment.Center);
            canvas.RestoreState();
        }

        static string Glyph(SfIcon icon)
        {
            return icon switch
            {
                SfIcon.ArrowLeft => "\u2190",
                SfIcon.ArrowUp => "\u2191",
                SfIcon.ChevronLeft => "\u2039",
                SfIcon.ChevronRight => "\u203A",
                SfIcon.ChevronUp => "\u2303",
                SfIcon.ChevronDown => "\u2304",
                _ => "\u22EF",
            };
        }
    }
}
