using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Represents an item of the toolbar: an icon with text drawn by the toolbar, or a custom view.
    /// </summary>
    public class SfToolbarItem : BaseToolbarItem
    {
        /// <summary>
        /// Identifies the <see cref="Text"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(SfToolbarItem), string.Empty, propertyChanged: OnAppearanceChanged);

        /// <summary>
        /// Identifies the <see cref="Name"/> bindable property.
        /// </summary>
        public static readonly BindableProperty NameProperty =
            BindableProperty.Create(nameof(Name), typeof(string), typeof(SfToolbarItem), string.Empty, propertyChanged: OnAppearanceChanged);

        /// <summary>
        /// Identifies the <see cref="Icon"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IconProperty =
            BindableProperty.Create(nameof(Icon), typeof(FontImageSource), typeof(SfToolbarItem), null);

        /// <summary>
        /// Identifies the <see cref="IconSize"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IconSizeProperty =
            BindableProperty.Create(nameof(IconSize), typeof(double), typeof(SfToolbarItem), 24d, propertyChanged: OnAppearanceChanged);

        /// <summary>
        /// Identifies the <see cref="IconColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IconColorProperty =
            BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(SfToolbarItem), null, propertyChanged: OnAppearanceChanged, defaultValueCreator: bindable => Color.FromArgb("#49454F"));

        /// <summary>
        /// Identifies the <see cref="ItemHoverIconColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ItemHoverIconColorProperty =
            BindableProperty.Create(nameof(ItemHoverIconColor), typeof(Color), typeof(SfToolbarItem), null, propertyChanged: OnAppearanceChanged, defaultValueCreator: bindable => Color.FromArgb("#1C1B1F"));

        /// <summary>
        /// Identifies the <see cref="ItemSelectionIconColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ItemSelectionIconColorProperty =
            BindableProperty.Create(nameof(ItemSelectionIconColor), typeof(Color), typeof(SfToolbarItem), null, propertyChanged: OnAppearanceChanged, defaultValueCreator: bindable => Color.FromArgb("#1C1B1F"));

        /// <summary>
        /// Identifies the <see cref="SelectionHighlightColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty SelectionHighlightColorProperty =
            BindableProperty.Create(nameof(SelectionHighlightColor), typeof(Color), typeof(SfToolbarItem), null, propertyChanged: OnAppearanceChanged, defaultValueCreator: bindable => Color.FromArgb("#E8DEF8"));

        /// <summary>
        /// Identifies the <see cref="DisabledTextColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty DisabledTextColorProperty =
            BindableProperty.Create(nameof(DisabledTextColor), typeof(Color), typeof(SfToolbarItem), null, propertyChanged: OnAppearanceChanged, defaultValueCreator: bindable => Color.FromArgb("#611C1B1F"));

        /// <summary>
        /// Identifies the <see cref="IsEnabled"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IsEnabledProperty =
            BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(SfToolbarItem), true, propertyChanged: OnIsEnabledChanged);

        /// <summary>
        /// Identifies the <see cref="Size"/> bindable property.
        /// </summary>
        public static readonly BindableProperty SizeProperty =
            BindableProperty.Create(nameof(Size), typeof(Size), typeof(SfToolbarItem), new Size(40, 40), propertyChanged: OnAppearanceChanged);

        /// <summary>
        /// Identifies the <see cref="TextPosition"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextPositionProperty =
            BindableProperty.Create(nameof(TextPosition), typeof(ToolbarItemTextPosition), typeof(SfToolbarItem), ToolbarItemTextPosition.Bottom, propertyChanged: OnAppearanceChanged);

        /// <summary>
        /// Identifies the <see cref="TextStyle"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TextStyleProperty =
            BindableProperty.Create(nameof(TextStyle), typeof(ToolbarTextStyle), typeof(SfToolbarItem), null, propertyChanged: OnTextStyleChanged, defaultValueCreator: bindable => ((SfToolbarItem)bindable).Watch(new ToolbarTextStyle()));

        /// <summary>
        /// Identifies the <see cref="ToolTipText"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ToolTipTextProperty =
            BindableProperty.Create(nameof(ToolTipText), typeof(string), typeof(SfToolbarItem), string.Empty);

        /// <summary>
        /// Identifies the <see cref="View"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ViewProperty =
            BindableProperty.Create(nameof(View), typeof(View), typeof(SfToolbarItem), null);

        /// <summary>
        /// Identifies the <see cref="OverlayToolbar"/> bindable property.
        /// </summary>
        public static readonly BindableProperty OverlayToolbarProperty =
            BindableProperty.Create(nameof(OverlayToolbar), typeof(SfOverlayToolbar), typeof(SfToolbarItem), null);

        /// <summary>
        /// Gets or sets the text drawn with the icon, and shown in the more items menu.
        /// </summary>
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name of the item; the more items menu and screen readers use it when Text is empty.
        /// </summary>
        public string Name
        {
            get { return (string)this.GetValue(NameProperty); }
            set { this.SetValue(NameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font icon of the item.
        /// </summary>
        public FontImageSource Icon
        {
            get { return (FontImageSource)this.GetValue(IconProperty); }
            set { this.SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Gets or sets the size of the icon.
        /// </summary>
        public double IconSize
        {
            get { return (double)this.GetValue(IconSizeProperty); }
            set { this.SetValue(IconSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the icon color, used when the icon has no color of its own.
        /// </summary>
        public Color IconColor
        {
            get { return (Color)this.GetValue(IconColorProperty); }
            set { this.SetValue(IconColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the icon color while the pointer is over the item.
        /// </summary>
        public Color ItemHoverIconColor
        {
            get { return (Color)this.GetValue(ItemHoverIconColorProperty); }
            set { this.SetValue(ItemHoverIconColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the icon color while the item is selected.
        /// </summary>
        public Color ItemSelectionIconColor
        {
            get { return (Color)this.GetValue(ItemSelectionIconColorProperty); }
            set { this.SetValue(ItemSelectionIconColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the fill behind a selected item.
        /// </summary>
        public Color SelectionHighlightColor
        {
            get { return (Color)this.GetValue(SelectionHighlightColorProperty); }
            set { this.SetValue(SelectionHighlightColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the text and icon of a disabled item.
        /// </summary>
        public Color DisabledTextColor
        {
            get { return (Color)this.GetValue(DisabledTextColorProperty); }
            set { this.SetValue(DisabledTextColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item can be tapped and selected.
        /// </summary>
        public bool IsEnabled
        {
            get { return (bool)this.GetValue(IsEnabledProperty); }
            set { this.SetValue(IsEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets the size the item takes in the toolbar.
        /// </summary>
        public Size Size
        {
            get { return (Size)this.GetValue(SizeProperty); }
            set { this.SetValue(SizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the side of the icon the text is drawn on.
        /// </summary>
        public ToolbarItemTextPosition TextPosition
        {
            get { return (ToolbarItemTextPosition)this.GetValue(TextPositionProperty); }
            set { this.SetValue(TextPositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the text.
        /// </summary>
        public ToolbarTextStyle TextStyle
        {
            get { return (ToolbarTextStyle)this.GetValue(TextStyleProperty); }
            set { this.SetValue(TextStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the tooltip text; when empty the tooltip shows Text.
        /// </summary>
        public string ToolTipText
        {
            get { return (string)this.GetValue(ToolTipTextProperty); }
            set { this.SetValue(ToolTipTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets a custom view shown instead of the icon and text.
        /// </summary>
        public View View
        {
            get { return (View)this.GetValue(ViewProperty); }
            set { this.SetValue(ViewProperty, value); }
        }

        /// <summary>
        /// Gets or sets the overlay toolbar shown when the item is tapped.
        /// </summary>
        public SfOverlayToolbar OverlayToolbar
        {
            get { return (SfOverlayToolbar)this.GetValue(OverlayToolbarProperty); }
            set { this.SetValue(OverlayToolbarProperty, value); }
        }

        /// <summary>
        /// Makes the text style a child of this item, so its dynamic resources resolve, and redraws
        /// the item when the style changes.
        /// </summary>
        private ToolbarTextStyle Watch(ToolbarTextStyle textStyle)
        {
            textStyle.Parent = this;
            textStyle.PropertyChanged += this.OnTextStylePropertyChanged;
            return textStyle;
        }

        private void OnTextStylePropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.RefreshViews();
        }

        private static void OnTextStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var item = (SfToolbarItem)bindable;
            if (oldValue is ToolbarTextStyle oldStyle)
            {
                oldStyle.PropertyChanged -= item.OnTextStylePropertyChanged;
                oldStyle.Parent = null;
            }

            if (newValue is ToolbarTextStyle newStyle)
            {
                item.Watch(newStyle);
            }

            item.RefreshViews();
        }

        private static void OnAppearanceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SfToolbarItem)bindable).RefreshViews();
        }

        private static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var item = (SfToolbarItem)bindable;
            if (item.DefaultView != null)
            {
                item.DefaultView.IsEnabled = (bool)newValue;
            }

            item.RefreshViews();
        }

        /// <summary>
        /// The item's views read the item when they measure and draw, so a change only has to
        /// update the icon color and ask for a new measure and drawing.
        /// </summary>
        private void RefreshViews()
        {
            if (this.DefaultView is DefaultToolbarItemView defaultView)
            {
                defaultView.UpdateIconViewColor();
                defaultView.InvalidateMeasure();
                defaultView.InvalidateDrawable();
            }

            if (this.MoreItemView is MoreItemView moreItemView)
            {
                moreItemView.UpdateIconViewColor();
                moreItemView.InvalidateDrawable();
            }
        }
    }
}
