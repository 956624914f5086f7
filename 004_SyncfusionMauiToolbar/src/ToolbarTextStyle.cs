using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Represents the style of the text of a toolbar item or of the tooltip.
    /// </summary>
    public class ToolbarTextStyle : Element
    {
        /// <summary>
        /// Identifies the <see cref="TextColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ToolbarTextStyle), null, defaultValueCreator: bindable => Color.FromArgb("#1C1B1F"));

        /// <summary>
        /// Identifies the <see cref="FontSize"/> bindable property.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(ToolbarTextStyle), 14d);

        /// <summary>
        /// Identifies the <see cref="FontFamily"/> bindable property.
        /// </summary>
        public static readonly BindableProperty FontFamilyProperty =
            BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(ToolbarTextStyle), null);

        /// <summary>
        /// Identifies the <see cref="FontAttributes"/> bindable property.
        /// </summary>
        public static readonly BindableProperty FontAttributesProperty =
            BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(ToolbarTextStyle), FontAttributes.None);

        /// <summary>
        /// Identifies the <see cref="FontAutoScalingEnabled"/> bindable property.
        /// </summary>
        public static readonly BindableProperty FontAutoScalingEnabledProperty =
            BindableProperty.Create(nameof(FontAutoScalingEnabled), typeof(bool), typeof(ToolbarTextStyle), true);

        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        public Color TextColor
        {
            get { return (Color)this.GetValue(TextColorProperty); }
            set { this.SetValue(TextColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        public double FontSize
        {
            get { return (double)this.GetValue(FontSizeProperty); }
            set { this.SetValue(FontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        public string FontFamily
        {
            get { return (string)this.GetValue(FontFamilyProperty); }
            set { this.SetValue(FontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font attributes (bold, italic).
        /// </summary>
        public FontAttributes FontAttributes
        {
            get { return (FontAttributes)this.GetValue(FontAttributesProperty); }
            set { this.SetValue(FontAttributesProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the font follows the system's text size.
        /// </summary>
        public bool FontAutoScalingEnabled
        {
            get { return (bool)this.GetValue(FontAutoScalingEnabledProperty); }
            set { this.SetValue(FontAutoScalingEnabledProperty, value); }
        }
    }
}
