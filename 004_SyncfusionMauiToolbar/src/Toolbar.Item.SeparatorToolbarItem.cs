using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Represents the customized toolbar item which is used to add the separator icon to the toolbar items list.
    /// </summary>
    public class SeparatorToolbarItem : BaseToolbarItem, IThemeElement
    {
        /// <summary>
        /// Backing field for <see cref="StrokeThicknessProperty"/>.
        /// </summary>
        public static readonly BindableProperty StrokeThicknessProperty =
            BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(SeparatorToolbarItem), 1.0, propertyChanged: OnStrokeThicknessChanged);

        /// <summary>
        /// Backing field for <see cref="Stroke"/>.
        /// </summary>
        public static readonly BindableProperty StrokeProperty =
            BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(SeparatorToolbarItem), propertyChanged: OnStrokeChanged, defaultBindingMode: BindingMode.OneWay, defaultValueCreator: (bindable) => Color.FromRgba("#CAC4D0"));

        /// <summary>
        /// Bacing field for <see cref="Size"/>.
        /// </summary>
        public static readonly BindableProperty SizeProperty =
            BindableProperty.Create(nameof(Size), typeof(double), typeof(SfToolbarItem), 32.0);
        
        /// <summary>
        /// Gets or sets the stroke th ickness.
        /// </summary>
        public double StrokeThickness
        {
            get { return (double)this.GetValue(StrokeThicknessProperty); }
            set { this.SetValue(StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Stroke.
        /// </summary>
        public Color Stroke
        {
            get { return (Color)this.GetValue(StrokeProperty); }
            set { this.SetValue(StrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Size.
        /// </summary>
        public double Size
        {
            get { return (double)this.GetValue(SizeProperty); }
            set { this.SetValue(SizeProperty, value); }
        }

        void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Do nothing.
        }

        void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
        {
            // Do nothing.
        }

        /// <summary>
        /// The new stroke goes to both the toolbar view and the overflow view, as either may be a
        /// SeparatorView.
        /// </summary>
        private static void OnStrokeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SeparatorToolbarItem item && item.DefaultView != null && item.DefaultView is SeparatorView view)
            {
                // Non-Color values, such as null, leave the views' current colour unchanged.
                if (newValue is Color color)
                {
                    view.Color = color;
                }
            }

            if (bindable is SeparatorToolbarItem item1 && item1.MoreItemView != null && item1.MoreItemView is SeparatorView view1)
            {
                if (newValue is Color color)
                {
                    view1.Color = color;
                }
            }
        }

        private static void OnStrokeThicknessChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Guarded because this static callback receives untyped arguments.
            if (bindable is not SeparatorToolbarItem separatorToolbarItem || newValue is not double thickness)
            {
                return;
            }

            // Both the toolbar and overflow separators get the new thickness, so they stay the
            // same.
            ToolbarHelper.UpdateSeparatorView(separatorToolbarItem.DefaultView, thickness);    
            ToolbarHelper.UpdateSeparatorView(separatorToolbarItem.MoreItemView, thickness);
        }
    }
}
