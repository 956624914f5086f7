using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Represents how the tooltips of the toolbar look.
    /// </summary>
    public class ToolbarToolTipSettings : Element
    {
        /// <summary>
        /// Identifies the <see cref="Background"/> bindable property.
        /// </summary>
        public static readonly BindableProperty BackgroundProperty =
            BindableProperty.Create(nameof(Background), typeof(Brush), typeof(ToolbarToolTipSettings), null, defaultValueCreator: bindable => new SolidColorBrush(Color.FromArgb("#313033")));

        /// <summary>
        /// Identifies the <see cref="TextStyle"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextStyleProperty =
            BindableProperty.Create(nameof(TextStyle), typeof(ToolbarTextStyle), typeof(ToolbarToolTipSettings), null, propertyChanged: OnTextStyleChanged, defaultValueCreator: bindable => new ToolbarTextStyle { TextColor = Color.FromArgb("#F4EFF4"), Parent = (Element)bindable });

        /// <summary>
        /// Gets or sets the background of the tooltip.
        /// </summary>
        public Brush Background
        {
            get { return (Brush)this.GetValue(BackgroundProperty); }
            set { this.SetValue(BackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the tooltip text.
        /// </summary>
        public ToolbarTextStyle TextStyle
        {
            get { return (ToolbarTextStyle)this.GetValue(TextStyleProperty); }
            set { this.SetValue(TextStyleProperty, value); }
        }

        private static void OnTextStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The style is made a child of the settings so its dynamic resources resolve.
            if (oldValue is ToolbarTextStyle oldStyle)
            {
                oldStyle.Parent = null;
            }

            if (newValue is ToolbarTextStyle newStyle)
            {
                newStyle.Parent = (Element)bindable;
            }
        }
    }
}
