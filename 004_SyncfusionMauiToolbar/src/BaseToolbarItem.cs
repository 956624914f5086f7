using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Represents a base item within a toolbar.
    /// </summary>
    public abstract class BaseToolbarItem : Element
    {
        /// <summary>
        /// The property key for <see cref="Alignment"/> property.
        /// </summary>
        public static readonly BindableProperty AlignmentProperty = BindableProperty.Create(
           nameof(Alignment), typeof(ToolbarItemAlignment), typeof(SfToolbarItem), ToolbarItemAlignment.Center);

        /// <summary>
        /// Gets or sets the alignment of the item in the toolbar. The default value is <see cref="ToolbarItemAlignment.Center"/>.
        /// </summary>
        /// 
        /// <value>
        /// A <see cref="ToolbarItemAlignment"/> value representing the alignment of the item in the <see cref="SfToolbar"/> control.
        /// The default value is <see cref="ToolbarItemAlignment.Center"/>.
        /// </value>
        /// 
        /// <remarks>
        /// Use this property to control the horizontal position of a <see cref="BaseToolbarItem"/> within the <see cref="SfToolbar"/>.  
        /// Common values include <see cref="ToolbarItemAlignment.Left"/>, <see cref="ToolbarItemAlignment.Right"/>, and <see cref="ToolbarItemAlignment.Center"/>.
        /// </remarks>
        /// 
        /// <remarks>
        /// This property has no effect if the <see cref="SfToolbar"/> orientation is Vertical.
        /// </remarks>
        public ToolbarItemAlignment Alignment
        {
            // Reads the bindable value, so styles and bindings set through AlignmentProperty are
            // reflected here.
            get
            {
                return (ToolbarItemAlignment)GetValue(AlignmentProperty);
            }

            set
            {
                // Setting through the bindable property raises change notifications that layout
                // can react to.
                SetValue(AlignmentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the primary view representing the toolbar item.
        /// This is the main visual element displayed in the toolbar.
        /// </summary>
        internal View DefaultView { get; set; }

        /// <summary>
        /// Gets or sets the alternate view displayed when this item is moved to the overflow menu.
        /// This is typically used to show a simplified version of the toolbar item in the "More" section.
        /// </summary>
        internal View MoreItemView { get; set; }
    }
}
