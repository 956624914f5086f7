/*
 * Draws a separator toolbar item as a thin line in its stroke color, either as its normal toolbar
 * view or as its view in the overflow list. For the normal view, toolbar orientation decides which
 * side takes the stroke thickness and which takes the item's Size, capped by the layout
 * constraint.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.Toolbar
{
    internal class SeparatorView : BoxView
    {
        internal IToolbar Toolbar;

        private SeparatorToolbarItem separatorToolbarItem;

        private bool isDefaultView;

        internal SeparatorView(SeparatorToolbarItem separatorItem, IToolbar toolbar, bool isDefault)
        {
            this.HorizontalOptions = LayoutOptions.Center;

            this.separatorToolbarItem = separatorItem;

            this.Toolbar = toolbar;

            this.Color = separatorItem.Stroke;

            this.isDefaultView = isDefault;

            if (this.isDefaultView)
            {
                this.HorizontalOptions = LayoutOptions.Center;
                // A horizontal toolbar gets a vertical line, so stroke thickness sets the width; a
                // vertical toolbar gets a horizontal line, so it sets the height.
                if (this.Toolbar.Orientation == ToolbarOrientation.Horizontal)
                {
                    this.WidthRequest = this.separatorToolbarItem.StrokeThickness;

                    this.VerticalOptions = LayoutOptions.Center;
                    this.HorizontalOptions = LayoutOptions.Fill;
                }
                else
                {
                    this.HeightRequest = this.separatorToolbarItem.StrokeThickness;

                    this.VerticalOptions = LayoutOptions.Fill;
                    this.HorizontalOptions = LayoutOptions.Center;
                }
            }
            else
            {
                // In the overflow list the separator is a one-unit-high line whatever the stroke
                // thickness.
                this.HeightRequest = 1;
            }
        }

        protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
        {
            double width = widthConstraint;

            double height = heightConstraint;

            if (this.isDefaultView)
            {
                if (this.Toolbar.Orientation == ToolbarOrientation.Horizontal)
                {
                    // Item Size is capped by the constraint: Size 20 with a height constraint of
                    // 40 gives 20, with 10 gives 10, while width keeps the full constraint.
                    height = this.separatorToolbarItem.Size < heightConstraint ? this.separatorToolbarItem.Size : heightConstraint;
                }
                else
                {
                    width = this.separatorToolbarItem.Size < widthConstraint ? this.separatorToolbarItem.Size : widthConstraint;
                }
            }

            return new Size(width, height);
        }
    }
}
