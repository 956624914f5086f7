namespace Syncfusion.Maui.Toolbar
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows.Input;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Shapes;
    using Microsoft.Maui.Graphics;
    using Syncfusion.Maui.Core;
    using Syncfusion.Maui.Core.Internals;
    using Syncfusion.Maui.Graphics.Internals;
    using Syncfusion.Maui.Popup;
    using Syncfusion.Maui.Themes;
    using Size = Microsoft.Maui.Graphics.Size;
    
    /// <summary>
    /// The SfToolbar is a highly customizable and flexible control that serves as a base for creating custom toolbars in .NET MAUI applications. 
    /// It provides a cross-platform, native, universal view for .NET MAUI, offering a platform-specific look and consistent feel across Windows, MacOS, Android, and iOS.
    /// <br>
    /// It can be used independently or as a foundation for building customized toolbars.
    /// </br> 
    /// <br>
    /// It can include two arrows that is useful in manage navigation through the content.
    /// </br>
    /// <br>
    /// It supports horizontal and vertical orientation with various configurable toolbar items settings.
    /// </br>
    /// </summary>
    /// <code lang="XAML">
    ///  <![CDATA[
    ///     <toolbar:SfToolbar>
    ///     </toolbar:SfToolbar>
    /// ]]>
    /// </code>
    /// <code lang="C#">
    /// <![CDATA[
    ///     public partial class MainPage : ContentPage
    ///     {
    ///          public MainPage()
    ///          {
    ///                SfToolbar sfToolbar = new SfToolbar();
    ///                this.Content = sfToolbar;
    ///          }
    ///     }
    /// ]]>
    /// </code>
    public partial class SfToolbar : SfView, IToolbar, IParentThemeElement, IThemeElement
    {
        #region Fields

        /// <summary>
        /// Height of the more item popup.
        /// </summary>
        private const int MoreItemHeight = 40;

        /// <summary>
        /// The default size of navigation buttons.
        /// </summary>
        private const double NavigationButtonSize = 48;

        /// <summary>
        /// The default size of the more button.
        /// </summary>
        private const double MoreButtonSize = 48;

        /// <summary>
        /// The default size of the back button.
        /// </summary>
        private const double BackButtonSize = 56;

        /// <summary>
        /// The popup that displays the overflow items when more button is tapped.
        /// </summary>
        private SfPopup? moreItemPopup;

        /// <summary>
        /// The layout for the overflow items when more button is tapped.
        /// </summary>
        private MoreItemsLayout? moreItemLayout;

        /// <summary>
        /// The event handler for the scroll changed event.
        /// </summary>
        private EventHandler<ScrollChangedEventArgs>? ScrollChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the DefaultPadding value.
        /// </summary>
        internal double DefaultPadding { get; set; } = 20.0;

        #endregion

        #region Public Events

        /// <summary>
        /// Raises when an item in toolbar is tapped.
        /// </summary>
        public event EventHandler<ToolbarTappedEventArgs>? Tapped;

        /// <summary>
        /// Raises when an item in toolbar is pressed.
        /// </summary>
        public event EventHandler<ToolbarItemTouchInteractionEventArgs>? ItemTouchInteraction;

        /// <summary>
        /// Raises when an item in the toolbar is long-pressed.
        /// </summary>
        public event EventHandler<ToolbarItemLongPressedEventArgs>? ItemLongPressed;

        /// <summary>
        /// Raises when an item is added to or removed from more items.
        /// </summary>
        public event EventHandler<ToolbarMoreItemsChangedEventArgs>? MoreItemsChanged;

        /// <summary>
        /// Raises when more button is tapped.
        /// </summary>
        public event EventHandler<ToolbarMoreButtonTappedEventArgs>? MoreButtonTapped;

        /// <summary>
        /// Raise when the selection is changed in the toolbar.
        /// </summary>
        public event EventHandler<ToolbarSelectionChangedEventArgs>? SelectionChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the command to execute when a toolbar item is tapped.
        /// </summary>
        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        /// <summary>
        /// Gets or sets the command to execute when a toolbar item is pressed.
        /// </summary>
        public ICommand ItemTouchInteractionCommand
        {
            get => (ICommand)GetValue(ItemTouchInteractionCommandProperty);
            set => SetValue(ItemTouchInteractionCommandProperty, value);
        }

        /// <summary>
        /// Gets or sets the command to execute when a toolbar item is long pressed.
        /// </summary>
        public ICommand ItemLongPressedCommand
        {
            get => (ICommand)GetValue(ItemLongPressedCommandProperty);
            set => SetValue(ItemLongPressedCommandProperty, value);
        }

        /// <summary>
        /// Gets or sets the command to execute when the more button is tapped.
        /// </summary>
        public ICommand MoreButtonTappedCommand
        {
            get => (ICommand)GetValue(MoreButtonTappedCommandProperty);
            set => SetValue(MoreButtonTappedCommandProperty, value);
        }

        /// <summary>
        /// Gets or sets the command to invoke when an item is added to or removed from more items.
        /// </summary>
        public ICommand MoreItemsChangedCommand
        {
            get => (ICommand)GetValue(MoreItemsChangedCommandProperty);
            set => SetValue(MoreItemsChangedCommandProperty, value);
        }

        /// <summary>
        /// Gets or sets the command to invoke when the selection gets changed in the toolbar.
        /// </summary>
        public ICommand SelectionChangedCommand
        {
            get => (ICommand)GetValue(SelectionChangedCommandProperty);
            set => SetValue(SelectionChangedCommandProperty, value);
        }

        /// <summary>
        /// Gets or sets the ToolbarItems of the Toolbar.
        /// </summary>
        public IList<BaseToolbarItem>? Items
        {
            get => (IList<BaseToolbarItem>)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }

        /// <summary>
        /// Gets or sets the orientation of the toolbar.
        /// </summary>
        /// This property controls whether the toolbar is displayed in 
        /// 'Horizontal' or 'Vertical' orientation. It supports <see cref="ToolbarOrientation.Horizontal"/> 
        /// and <see cref="ToolbarOrientation.Vertical"/> enumeration values.
        /// 
        public ToolbarOrientation Orientation
        {
            get => (ToolbarOrientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        /// <summary>
        /// Gets or sets the overflow behavior of the toolbar items.
        /// </summary>
        public ToolbarItemOverflowMode OverflowMode
        {
            get => (ToolbarItemOverflowMode)GetValue(OverflowModeProperty);
            set => SetValue(OverflowModeProperty, value);
        }

        /// <summary>
        /// Gets or sets the spacing between the toolbar items.
        /// </summary>
        public double ItemSpacing
        {
            get => (double)GetValue(ItemSpacingProperty);
            set => SetValue(ItemSpacingProperty, value);
        }

        /// <summary>
        /// Gets or sets the ToolTip settings of the toolbar.
        /// </summary>
        public ToolbarToolTipSettings ToolTipSettings
        {
            get => (ToolbarToolTipSettings)GetValue(ToolTipSettingsProperty);
            set => SetValue(ToolTipSettingsProperty, value);
        }

        /// <summary>
        /// Gets or sets the relative position of the more items popup.
        /// </summary>
        public ToolbarRelativePosition MoreItemsRelativePosition
        {
            get => (ToolbarRelativePosition)GetValue(MoreItemsRelativePositionProperty);
            set => SetValue(MoreItemsRelativePositionProperty, value);
        }

        /// <summary>
        /// Gets or sets the icon color of the forward icon.
        /// </summary>
        public Color ForwardButtonIconColor
        {
            get => (Color)GetValue(ForwardButtonIconColorProperty);
            set => SetValue(ForwardButtonIconColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the icon color of the backward icon.
        /// </summary>
        public Color BackwardButtonIconColor
        {
            get => (Color)GetValue(BackwardButtonIconColorProperty);
            set => SetValue(BackwardButtonIconColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the icon color of the more icon.
        /// </summary>
        public Color MoreButtonIconColor
        {
            get => (Color)GetValue(MoreButtonIconColorProperty);
            set => SetValue(MoreButtonIconColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the background color of the forward icon.
        /// </summary>
        public Brush ForwardButtonBackground
        {
            get => (Brush)GetValue(ForwardButtonBackgroundProperty);
            set => SetValue(ForwardButtonBackgroundProperty, value);
        }

        /// <summary>
        /// Gets or sets the background color of the backward icon.
        /// </summary>
        public Brush BackwardButtonBackground
        {
            get => (Brush)GetValue(BackwardButtonBackgroundProperty);
            set => SetValue(BackwardButtonBackgroundProperty, value);
        }

        /// <summary>
        /// Gets or sets the background color of the more icon.
        /// </summary>
        public Brush MoreButtonBackground
        {
            get => (Brush)GetValue(MoreButtonBackgroundProperty);
            set => SetValue(MoreButtonBackgroundProperty, value);
        }

        /// <summary>
        /// Gets or sets the selection mode of the toolbar.
        /// </summary>
        public ToolbarSelectionMode SelectionMode
        {
            get => (ToolbarSelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        /// <summary>
        /// Gets or sets the stroke color of the toolbar item's divided line.
        /// </summary>
        public Color DividedLineStroke
        {
            get => (Color)GetValue(DividedLineStrokeProperty);
            set => SetValue(DividedLineStrokeProperty, value);
        }

        /// <summary>
        /// Gets or sets the stroke thickness of the toolbar item's divided line.
        /// </summary>
        public double DividedLineStrokeThickness
        {
            get => (double)GetValue(DividedLineStrokeThicknessProperty);
            set => SetValue(DividedLineStrokeThicknessProperty, value);
        }

        /// <summary>
        /// Gets or sets the data template for the customize the backward icon.
        /// </summary>
        public DataTemplate BackwardButtonTemplate
        {
            get => (DataTemplate)GetValue(BackwardButtonTemplateProperty);
            set => SetValue(BackwardButtonTemplateProperty, value);
        }

        /// <summary>
        /// Gets or sets the data template for the customize the forward icon.
        /// </summary>
        public DataTemplate ForwardButtonTemplate
        {
            get => (DataTemplate)GetValue(ForwardButtonTemplateProperty);
            set => SetValue(ForwardButtonTemplateProperty, value);
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets the Orientation of the SfToolbar.
        /// </summary>
        ToolbarOrientation IToolbar.Orientation => Orientation;

        /// <summary>
        /// Gets the ToolTipSettings.
        /// </summary>
        ToolbarToolTipSettings IToolbar.ToolTipSettings => ToolTipSettings;

        /// <summary>
        /// Gets the ItemSpacing.
        /// </summary>
        double IToolbar.ItemSpacing => ItemSpacing;
        
        /// <summary>
        /// Gets the collection of toolbar items.
        /// </summary>
        IList<BaseToolbarItem> IToolbar.ToolbarItems => Items!;

        /// <summary>
        /// Gets or sets the leading items of the SfToolbar.
        /// </summary>
        internal ObservableCollection<BaseToolbarItem> LeadingItems { get; set; }

        /// <summary>
        /// Gets or sets the trailing items of the SfToolbar.
        /// </summary>
        internal ObservableCollection<BaseToolbarItem> TrailingItems { get; set; }

        /// <summary>
        /// Gets or sets the center items in the toolbar.
        /// </summary>
        internal ObservableCollection<BaseToolbarItem> CenterItems { get; set; }

        /// <summary>
        /// Gets or sets the leading items of the SfToolbar.
        /// </summary>
        ObservableCollection<BaseToolbarItem> IToolbar.LeadingItems { get => LeadingItems; set => LeadingItems = value; }

        /// <summary>
        /// Gets or sets the trailing items of the SfToolbar.
        /// </summary>
        ObservableCollection<BaseToolbarItem> IToolbar.TrailingItems { get => TrailingItems; set => TrailingItems = value; }

        /// <summary>
        /// Gets or sets the center items of the SfToolbar.
        /// </summary>
        ObservableCollection<BaseToolbarItem> IToolbar.CenterItems { get => CenterItems; set => CenterItems = value; }

        /// <summary>
        /// Gets the MoreItems of the SfToolbar.
        /// </summary>
        List<BaseToolbarItem> IToolbar.MoreItems => MoreItems;

        /// <summary>
        /// Gets the scroll view of the SfToolbar.
        /// </summary>
        SfInteractiveScrollView IToolbar.ScrollView => ScrollView!;

        /// <summary>
        /// Gets the toolbar layout of the SfToolbar.
        /// </summary>
        SfToolbarLayout IToolbar.ToolbarLayout => ToolbarLayout!;

        /// <summary>
        /// Gets the default padding of the SfToolbar.
        /// </summary>
        double IToolbar.DefaultPadding => DefaultPadding;

        /// <summary>
        /// Gets the collection of selected toolbar items.
        /// </summary>
        List<SfToolbarItem> IToolbar.SelectedItems => SelectedItems;

        /// <summary>
        /// Gets a value indicating whether the right-to-left(RTL) setting has been set to true.
        /// </summary>
        bool IToolbar.IsRTL
        {
            get
            {
                return ToolbarHelper.GetEffectiveFlowDirection(this) == FlowDirection.RightToLeft;
            }
        }

        /// <summary>
        /// Gets or sets the name of the toolbar.
        /// </summary>
        internal string? Name { get; set; }

        /// <summary>
        /// Gets or sets the scroll step for scroll view.
        /// </summary>
        internal double ScrollStep { get; set; }

        /// <summary>
        /// Gets or sets the forward icon.
        /// </summary>
        internal View? ForwardIcon { get; set; }

        /// <summary>
        /// Gets or sets the backward icon.
        /// </summary>
        internal View? BackwardIcon { get; set; }

        /// <summary>
        /// Gets or sets the more icon.
        /// </summary>
        internal View? MoreIcon { get; set; }

        /// <summary>
        /// Gets or sets the back icon.
        /// </summary>
        internal View? BackIcon { get; set; }

        /// <summary>
        /// Gets or sets the more items.
        /// </summary>
        internal List<BaseToolbarItem> MoreItems { get; set; }

        /// <summary>
        /// Gets the previous/newly selected item of the toolbar item.
        /// </summary>
        internal List<SfToolbarItem> SelectedItems { get; } = [];

        /// <summary>
        /// Gets or sets a toolbar layout for the toolbar.
        /// </summary>
        internal SfToolbarLayout? ToolbarLayout { get; set; }

        /// <summary>
        /// Gets or sets the scroll view for the toolbar.
        /// </summary>
        internal SfInteractiveScrollView? ScrollView { get; set; }

        /// <summary>
        /// Gets or sets the scroll view for the more items.
        /// </summary>
        internal SfInteractiveScrollView? MoreItemsScrollView { get; set; }

        /// <summary>
        /// Gets the icon color of the forward icon when mouse hover.
        /// </summary>
        internal Color ForwardButtonHoverIconColor
        {
            get => (Color)GetValue(ForwardButtonHoverIconColorProperty);
        }

        /// <summary>
        /// Gets the icon color of the backward icon when mouse hover.
        /// </summary>
        internal Color BackwardButtonHoverIconColor
        {
            get => (Color)GetValue(BackwardButtonHoverIconColorProperty);
        }

        /// <summary>
        /// Gets the icon color of the more icon when mouse hover.
        /// </summary>
        internal Color MoreButtonHoverIconColor
        {
            get => (Color)GetValue(MoreButtonHoverIconColorProperty);
        }

        /// <summary>
        /// Gets the icon color of the backward icon when it is disabled.
        /// </summary>        
        internal Color BackwardButtonIconDisabledColor
        {
            get => (Color)GetValue(BackWardButtonIconDisabledColorProperty);
        }

        /// <summary>
        /// Gets the icon color of the forward icon when it is disabled.
        /// </summary>
        internal Color ForwardButtonIconDisabledColor
        {
            get => (Color)GetValue(ForwardButtonIconDisabledColorProperty);
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SfToolbar" /> class.
        /// </summary>
        public SfToolbar()
        {
            // The theme dictionary is registered before the dynamic resources are bound, so the
            // keys set in SetDynamicResources can resolve against it.
            ThemeElement.InitializeThemeResources(this, "SfToolbarTheme");
            SetDynamicResources();

            //apply default value
            BackgroundColor = Color.FromArgb("#F7F2FB");
            // The default ToolTipSettings instance comes from the default value creator and never
            // reaches OnToolTipSettingsChanged, so its parent is set here instead.
            ToolTipSettings.Parent = this;
            Orientation = ToolbarOrientation.Horizontal;
            ScrollStep = 50d;
            SizeChanged += OnToolbarSizeChanged;

            // Reading Items here runs the default value creator of ItemsProperty. A value made
            // that way does not pass through OnToolbarItemsChanged, so the collection subscription
            // has to be made here. Later replacements are handled in that callback.
            if (this.Items is ObservableCollection<BaseToolbarItem> observableItems)
            {
                observableItems.CollectionChanged += OnToolbarItemsCollectionChanged;
            }
            
            //this is added to make the more icon button to be drawn in top of the other 
            //views to restrict overlapping of the arrow button over the more icon button.
            DrawingOrder = DrawingOrder.AboveContentWithTouch;
            Name = string.Empty;
        }
        #endregion

        #region BindableProperty
        /// <summary>
        /// Identifies the <see cref="Items"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ItemsProperty =
             BindableProperty.Create(nameof(Items), typeof(IList<BaseToolbarItem>), typeof(SfToolbar), null, BindingMode.OneWay, null, OnToolbarItemsChanged, null, null, bindable => new ObservableCollection<BaseToolbarItem>());

        /// <summary>
        /// Identifies the <see cref="Orientation"/> bindable property.
        /// </summary>
        public static readonly BindableProperty OrientationProperty =
             BindableProperty.Create(nameof(Orientation), typeof(ToolbarOrientation), typeof(SfToolbar), null, BindingMode.OneWay, defaultValueCreator: bindable => ToolbarOrientation.Horizontal);

        /// <summary>
        /// Identifies the <see cref="OverflowMode"/> bindable property.
        /// </summary>
        public static readonly BindableProperty OverflowModeProperty =
             BindableProperty.Create(nameof(OverflowMode), typeof(ToolbarItemOverflowMode), typeof(SfToolbar), null, BindingMode.OneWay, null, OnOverFlowModeChanged, null, null, bindable => ToolbarItemOverflowMode.Scroll);

        /// <summary>
        /// Identifies the <see cref="ItemSpacing"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ItemSpacingProperty =
             BindableProperty.Create(nameof(ItemSpacing), typeof(double), typeof(SfToolbar), null, BindingMode.OneWay, null, OnItemSpacingChanged, null, null, bindable => 16.0d);

        /// <summary>
        /// Identifies the <see cref="ToolTipSettings"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ToolTipSettingsProperty =
         BindableProperty.Create(nameof(ToolTipSettings), typeof(ToolbarToolTipSettings), typeof(SfToolbar), null, BindingMode.OneWay, null, OnToolTipSettingsChanged, null, null, bindable => new ToolbarToolTipSettings());

        /// <summary>
        /// Identifies the <see cref="MoreItemsRelativePosition"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MoreItemsRelativePositionProperty =
         BindableProperty.Create(nameof(MoreItemsRelativePosition), typeof(ToolbarRelativePosition), typeof(SfToolbar), ToolbarRelativePosition.Auto, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="ForwardButtonIconColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ForwardButtonIconColorProperty =
             BindableProperty.Create(nameof(ForwardButtonIconColor), typeof(Color), typeof(SfToolbar), null, BindingMode.OneWay, null, OnForwardButtonIconColorChanged, null, null, bindable => Color.FromArgb("#49454F"));

        /// <summary>
        /// Identifies the <see cref="BackwardButtonIconColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty BackwardButtonIconColorProperty =
             BindableProperty.Create(nameof(BackwardButtonIconColor), typeof(Color), typeof(SfToolbar), null, BindingMode.OneWay, null, OnBackwardButtonIconColorChanged, null, null, bindable => Color.FromArgb("#49454F"));

        /// <summary>
        /// Identifies the <see cref="MoreButtonIconColor"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MoreButtonIconColorProperty =
           BindableProperty.Create(nameof(MoreButtonIconColor), typeof(Color), typeof(SfToolbar), null, BindingMode.OneWay, null, OnMoreButtonIconColorChanged, null, null, bindable => Color.FromArgb("#49454F"));

        /// <summary>
        /// Identifies the <see cref="ForwardButtonBackground"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ForwardButtonBackgroundProperty =
           BindableProperty.Create(nameof(ForwardButtonBackground), typeof(Brush), typeof(SfToolbar), null, BindingMode.OneWay, null, OnForwardButtonBackgroundChanged, null, null, bindable => Brush.Transparent);

        /// <summary>
        /// Identifies the <see cref="BackwardButtonBackground"/> bindable property.
        /// </summary>
        public static readonly BindableProperty BackwardButtonBackgroundProperty =
          BindableProperty.Create(nameof(BackwardButtonBackground), typeof(Brush), typeof(SfToolbar), null, BindingMode.OneWay, null, OnBackwardButtonBackgroundChanged, null, null, bindable => Brush.Transparent);

        /// <summary>
        /// Identifies the <see cref="MoreButtonBackground"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MoreButtonBackgroundProperty =
         BindableProperty.Create(nameof(MoreButtonBackground), typeof(Brush), typeof(SfToolbar), null, BindingMode.OneWay, null, OnMoreButtonBackgroundChanged, null, null, bindable => Brush.Transparent);

        /// <summary>
        /// Identifies the <see cref="TappedCommand"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TappedCommandProperty =
            BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(SfToolbar), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="SelectionChangedCommand"/> bindable property.
        /// </summary>
        public static readonly BindableProperty SelectionChangedCommandProperty =
            BindableProperty.Create(nameof(SelectionChangedCommand), typeof(ICommand), typeof(SfToolbar), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="ItemTouchInteractionCommand"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ItemTouchInteractionCommandProperty =
            BindableProperty.Create(nameof(ItemTouchInteractionCommand), typeof(ICommand), typeof(SfToolbar), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="MoreButtonTappedCommand"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MoreButtonTappedCommandProperty =
            BindableProperty.Create(nameof(MoreButtonTappedCommand), typeof(ICommand), typeof(SfToolbar), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="ItemLongPressedCommand"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ItemLongPressedCommandProperty =
            BindableProperty.Create(nameof(ItemLongPressedCommand), typeof(ICommand), typeof(SfToolbar), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="MoreItemsChangedCommand"/> bindable property.
        /// </summary>
        public static readonly BindableProperty MoreItemsChangedCommandProperty =
            BindableProperty.Create(nameof(MoreItemsChangedCommand), typeof(ICommand), typeof(SfToolbar), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="SelectionMode"/> bindable property.
        /// </summary>
        public static readonly BindableProperty SelectionModeProperty =
            BindableProperty.Create(nameof(SelectionMode), typeof(ToolbarSelectionMode), typeof(SfToolbar), ToolbarSelectionMode.Single, BindingMode.OneWay, propertyChanged: OnSelectionModePropertyChanged);

        /// <summary>
        /// Identifies the <see cref="DividedLineStrokeThickness"/> bindable property.
        /// </summary>
        public static readonly BindableProperty DividedLineStrokeThicknessProperty =
            BindableProperty.Create(nameof(DividedLineStrokeThickness), typeof(double), typeof(SfToolbar), 1.0, BindingMode.OneWay, propertyChanged: OnDividedLineStrokeThicknessChanged);

        /// <summary>
        /// Identifies the <see cref="DividedLineStroke"/> bindable property.
        /// </summary>
        public static readonly BindableProperty DividedLineStrokeProperty =
            BindableProperty.Create(nameof(DividedLineStroke), typeof(Color), typeof(SfToolbar), null, BindingMode.OneWay, defaultValueCreator: (bindable) => Color.FromRgba("#CAC4D0"), propertyChanged: OnDividedLineStrokeChanged);

        /// <summary>
        /// Identifies the <see cref="BackwardButtonTemplate"/> bindable property.
        /// </summary>
        public static readonly BindableProperty BackwardButtonTemplateProperty =
              BindableProperty.Create(nameof(BackwardButtonTemplate), typeof(DataTemplate), typeof(SfToolbar), null, BindingMode.OneWay, propertyChanged: OnBackwardButtonTemplateChanged);

        /// <summary>
        /// Identifies the <see cref="ForwardButtonTemplate"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ForwardButtonTemplateProperty =
              BindableProperty.Create(nameof(ForwardButtonTemplate), typeof(DataTemplate), typeof(SfToolbar), null, BindingMode.OneWay, propertyChanged: OnForwardButtonTemplateChanged);

        /// <summary>
        /// Identifies the <see cref="ForwardButtonHoverBackgroundProperty"/> bindable property.
        /// </summary>
        internal static readonly BindableProperty ForwardButtonHoverBackgroundProperty =
              BindableProperty.Create("ForwardButtonHoverBackground", typeof(Brush), typeof(SfToolbar), null, BindingMode.OneWay, defaultValueCreator: (bindable) => new SolidColorBrush(Color.FromRgba("#1449454F")), propertyChanged: OnForwardButtonHoverBackgroundChanged);

        /// <summary>
        /// Identifies the <see cref="BackwardButtonHoverBackgroundProperty"/> bindable property.
        /// </summary>
        internal static readonly BindableProperty BackwardButtonHoverBackgroundProperty =
              BindableProperty.Create("BackwardButtonHoverBackground", typeof(Brush), typeof(SfToolbar), null, BindingMode.OneWay, defaultValueCreator: (bindable) => new SolidColorBrush(Color.FromRgba("#1449454F")), propertyChanged: OnBackwardButtonHoverBackgroundChanged);

        /// <summary>
        /// Identifies the <see cref="MoreButtonHoverBackgroundProperty"/> bindable property.
        /// </summary>
        internal static readonly BindableProperty MoreButtonHoverBackgroundProperty =
             BindableProperty.Create("MoreButtonHoverBackground", typeof(Brush), typeof(SfToolbar), null, BindingMode.OneWay, defaultValueCreator: (bindable) => new SolidColorBrush(Color.FromRgba("#1449454F")), propertyChanged: OnMoreButtonHoverBackgroundChanged);

        /// <summary>
        /// Identifies the <see cref="ForwardButtonHoverIconColorProperty"/> bindable property.
        /// </summary>
        internal static readonly BindableProperty ForwardButtonHoverIconColorProperty =
              BindableProperty.Create(nameof(ForwardButtonHoverIconColor), typeof(Color), typeof(SfToolbar), null, BindingMode.OneWay, defaultValueCreator: (bindable) => Color.FromRgba("#1C1B1F"), propertyChanged: OnForwardButtonHoverIconColorChanged);

        /// <summary>
        /// Identifies the <see cref="BackwardButtonHoverIconColorProperty"/> bindable property.
        /// </summary>
        internal static readonly BindableProperty BackwardButtonHoverIconColorProperty =
              BindableProperty.Create(nameof(BackwardButtonHoverIconColor), typeof(Color), typeof(SfToolbar), null, BindingMode.OneWay, defaultValueCreator: (bindable) => Color.FromRgba("#1C1B1F"), propertyChanged: OnBackwardButtonHoverIconColorChanged);

        /// <summary>
        /// Identifies the <see cref="MoreButtonHoverIconColorProperty"/> bindable property.
        /// </summary>
        internal static readonly BindableProperty MoreButtonHoverIconColorProperty =
             BindableProperty.Create(nameof(MoreButtonHoverIconColor), typeof(Color), typeof(SfToolbar), null, BindingMode.OneWay, defaultValueCreator: (bindable) => Color.FromRgba("#1C1B1F"), propertyChanged: OnMoreButtonHoverIconColorChanged);

        /// <summary>
        /// Identifies the <see cref="BackWardButtonIconDisabledColorProperty"/> bindable property.
        /// </summary>
        internal static readonly BindableProperty BackWardButtonIconDisabledColorProperty =
              BindableProperty.Create(nameof(BackwardButtonIconDisabledColor), typeof(Color), typeof(SfToolbar), null, BindingMode.OneWay, defaultValueCreator: bindable => Color.FromArgb("#611c1b1f"));

        /// <summary>
        /// Identifies the <see cref="ForwardButtonIconDisabledColorProperty"/> bindable property.
        /// </summary>
        internal static readonly BindableProperty ForwardButtonIconDisabledColorProperty =
              BindableProperty.Create(nameof(ForwardButtonIconDisabledColor), typeof(Color), typeof(SfToolbar), null, BindingMode.OneWay, defaultValueCreator: bindable => Color.FromArgb("#611c1b1f"));

        #endregion

        #region Public Methods

        /// <summary>
        /// Clears the selection of the toolbar.
        /// </summary>
        public void ClearSelection()
        {
            // When the last selected item opened an overlay toolbar, the selection is cleared in
            // every mode except Multiple. Otherwise it is cleared only in Single mode, so
            // SingleDeselect and Multiple selections stay.
            var previousItem = ToolbarLayout?.GetPreviousSelectedItem();
            
            // Handle overlay toolbar clearing
            if (previousItem?.OverlayToolbar != null)
            {
                if (ToolbarLayout != null && SelectionMode != ToolbarSelectionMode.Multiple)
                {
                    ToolbarLayout.ClearSelection();
                }
            }
            else
            {
                // Handle main toolbar selection clearing
                if (ToolbarLayout != null && SelectionMode == ToolbarSelectionMode.Single)
                {
                    ToolbarLayout.ClearSelection();
                }
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Invokes the event for the toolbar item when its tapped.
        /// </summary>
        /// <param name="currentItem">CurrentItem.</param>
        /// <param name="oldItem">The previons item.</param>
        void IToolbar.InvokeTappedEvent(SfToolbarItem currentItem, SfToolbarItem oldItem)
        {
            // The overlay toolbar receives the main toolbar's Items before the tap is raised, so
            // handlers already see it populated.
            if (currentItem.OverlayToolbar != null)
            {
                currentItem.OverlayToolbar.MainToolbarItems = Items!;
            }

            (this as IToolbar).TriggerTapCommand(new ToolbarTappedEventArgs()
            {
                NewToolbarItem = currentItem,
                PreviousToolbarItem = oldItem,
            });
        }

        /// <summary>
        /// Invokes the event when the selection is done in the toolbar.
        /// </summary>
        /// <param name="newItems">NewItem.</param>
        /// <param name="oldItems">The previons item.</param>
        void IToolbar.InvokeSelectionChangedEvent(List<SfToolbarItem> newItems, List<SfToolbarItem> oldItems)
        {
            (this as IToolbar).TriggerSelectionChangedCommand(new ToolbarSelectionChangedEventArgs()
            {
                NewToolbarItems = newItems,
                OldToolbarItems = oldItems,
            });
        }

        /// <summary>
        /// Invokes the touch event for the toolbar item when the pointer state gets changed.
        /// </summary>
        /// <param name="currentItem">CurrentItem.</param>
        /// <param name="pointerState">PointerState.</param>
        void IToolbar.InvokeTouchEvent(SfToolbarItem currentItem, ToolbarItemPointerActions pointerState)
        {
            (this as IToolbar).TriggerTouchCommand(new ToolbarItemTouchInteractionEventArgs()
            {
                ToolbarItem = currentItem,
                PointerActions = pointerState,
            });
        }

        /// <summary>
        /// Invokes the touch event for the toolbar item.
        /// </summary>
        /// <param name="currentItem">CurrentItem.</param>
        void IToolbar.InvokeLongPressEvent(SfToolbarItem currentItem)
        {
            (this as IToolbar).TriggerLongPressCommand(new ToolbarItemLongPressedEventArgs()
            {
                ToolbarItem = currentItem,
            });
        }

        /// <summary>
        /// Check if tap should be raised.
        /// </summary>
        /// <returns>True if tap should be raised, otherwise false.</returns>
        bool IToolbar.CanRaiseTapCommand()
        {
            // A single subscriber or a non-null command is enough to raise. Both being absent
            // skips the raise entirely.
            return Tapped != null || TappedCommand != null;
        }

        /// <summary>
        /// Check if selection should be raised.
        /// </summary>
        /// <returns>True if selection changed should be raised, otherwise false.</returns>
        bool IToolbar.CanRaiseSelectionChangedCommand()
        {
            return SelectionChanged != null || SelectionChangedCommand != null;
        }

        /// <summary>
        /// Check if touch should be raised.
        /// </summary>
        /// <returns>True if touch should be raised, otherwise false.</returns>
        bool IToolbar.CanRaiseTouchCommand()
        {
            return ItemTouchInteraction != null || ItemTouchInteractionCommand != null;
        }

        /// <summary>
        /// Check if long press should be raised.
        /// </summary>
        /// <returns>True if long press should be raised, otherwise false.</returns>
        bool IToolbar.CanRaiseLongPressCommand()
        {
            return ItemLongPressed != null || ItemLongPressedCommand != null;
        }

        /// <summary>
        /// Check if more item change should be raised.
        /// </summary>
        /// <returns>True if more item change should be raised, otherwise false.</returns>
        bool IToolbar.CanRaiseMoreItemChangeCommand()
        {
            return MoreItemsChanged != null || MoreItemsChangedCommand != null;
        }

        /// <summary>
        /// Check if more item tap should be raised.
        /// </summary>
        /// <returns>True if more item tap should be raised, otherwise false.</returns>
        bool IToolbar.CanRaiseMoreItemTapCommand()
        {
            return MoreButtonTapped != null || MoreButtonTappedCommand != null;
        }

        /// <summary>
        /// Raise tap event and command
        /// </summary>
        /// <param name="args">The tool bar tapped event arguments.</param>
        void IToolbar.TriggerTapCommand(ToolbarTappedEventArgs args)
        {
            // Returns early when neither an event handler nor a command is present, so no handler
            // ever sees these args.
            if (!(this as IToolbar).CanRaiseTapCommand())
            {
                return;
            }

            // An event handler takes precedence. When Tapped has a subscriber, TappedCommand is
            // not executed even if it is set. Reaching the else branch means the guard above found
            // TappedCommand non-null, so CanExecute is not called on null.
            if (Tapped != null)
            {
                Tapped(this, args);
            }
            else if (TappedCommand.CanExecute(args))
            {
                TappedCommand.Execute(args);
            }
        }

        /// <summary>
        /// Raise selection changed event and command
        /// </summary>
        /// <param name="args">The tool bar selection event arguments.</param>
        void IToolbar.TriggerSelectionChangedCommand(ToolbarSelectionChangedEventArgs args)
        {
            if (!(this as IToolbar).CanRaiseSelectionChangedCommand())
            {
                return;
            }

            // Same rule as for taps: a SelectionChanged subscriber suppresses
            // SelectionChangedCommand. The command branch is reached only when the command is
            // non-null.
            if (SelectionChanged != null)
            {
                SelectionChanged(this, args);
            }
            else if (SelectionChangedCommand.CanExecute(args))
            {
                SelectionChangedCommand.Execute(args);
            }
        }

        /// <summary>
        /// Raise touch event and command
        /// </summary>
        /// <param name="args">The tool bar touch event arguments.</param>
        void IToolbar.TriggerTouchCommand(ToolbarItemTouchInteractionEventArgs args)
        {
            if (!(this as IToolbar).CanRaiseTouchCommand())
            {
                return;
            }

            // A subscriber to ItemTouchInteraction replaces the command rather than running
            // alongside it.
            if (ItemTouchInteraction != null)
            {
                ItemTouchInteraction(this, args);
            }
            else if (ItemTouchInteractionCommand.CanExecute(args))
            {
                ItemTouchInteractionCommand.Execute(args);
            }
        }

        /// <summary>
        /// Triggers the long press command.
        /// </summary>
        /// <param name="args">The tool bar long press event arguments.</param>
        void IToolbar.TriggerLongPressCommand(ToolbarItemLongPressedEventArgs args)
        {
            if (!(this as IToolbar).CanRaiseLongPressCommand())
            {
                return;
            }

            // A subscriber to ItemLongPressed suppresses ItemLongPressedCommand. The guard ensures
            // the command is non-null in the else branch.
            if (ItemLongPressed != null)
            {
                ItemLongPressed(this, args);
            }
            else if (ItemLongPressedCommand.CanExecute(args))
            {
                ItemLongPressedCommand.Execute(args);
            }
        }

        /// <summary>
        /// Hides the more item popup.
        /// </summary>
        void IToolbar.HideMoreItemPopup()
        {
            if (moreItemPopup != null)
            {
                moreItemPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Raise more item changed event and command
        /// </summary>
        /// <param name="args">The tool bar more item changed event arguments.</param>
        void IToolbar.TriggerMoreItemChangedCommand(ToolbarMoreItemsChangedEventArgs args)
        {
            if (!(this as IToolbar).CanRaiseMoreItemChangeCommand())
            {
                return;
            }

            // A subscriber to MoreItemsChanged suppresses MoreItemsChangedCommand, in the same way
            // as the other triggers.
            if (MoreItemsChanged != null)
            {
                MoreItemsChanged(this, args);
            }
            else if (MoreItemsChangedCommand.CanExecute(args))
            {
                MoreItemsChangedCommand.Execute(args);
            }
        }

        /// <summary>
        /// Raise more button tapped event and command
        /// </summary>
        /// <param name="args">The tool bar more button tapped event arguments.</param>
        void IToolbar.TriggerMoreItemTappedCommand(ToolbarMoreButtonTappedEventArgs args)
        {
            if (!(this as IToolbar).CanRaiseMoreItemTapCommand())
            {
                return;
            }

            // A subscriber to MoreButtonTapped suppresses MoreButtonTappedCommand. Either one may
            // set Cancel on the shared args, and InvokeMoreItemTapped reads that flag afterwards.
            if (MoreButtonTapped != null)
            {
                MoreButtonTapped(this, args);
            }
            else if (MoreButtonTappedCommand.CanExecute(args))
            {
                MoreButtonTappedCommand.Execute(args);
            }
        }

        /// <summary>
        /// Event triggered when a more button is clicked by enter key.
        /// </summary>
        void IToolbar.MoreButtonOnEnterClick()
        {
            // Enter on the more button takes the same path as a tap, including Cancel.
            InvokeMoreItemTapped(string.Empty);
        }

        /// <summary>
        /// Event triggered when a forward button is clicked by enter key.
        /// </summary>
        void IToolbar.ForwardButtonOnEnterClick()
        {
            OnForwardButtonClicked(string.Empty);
        }

        /// <summary>
        /// Event triggered when a backward button is clicked by enter key.
        /// </summary>
        void IToolbar.BackwardButtonOnEnterClick()
        {
            OnBackwardButtonClicked(string.Empty);
        }

        /// <summary>
        /// Event triggered when a back button is clicked by enter key.
        /// </summary>
        void IToolbar.OverlayButtonOnEnterClick()
        {
            // Enter on the back button hides this toolbar directly.
            IsVisible = false;
        }

        /// <summary>
        /// To get the previous selected item in the layout.
        /// </summary>
        /// <returns>The previously selected item.</returns>
        SfToolbarItem IToolbar.GetPreviousSelectedItem()
        {
            return ToolbarLayout?.GetPreviousSelectedItem();
        }

        /// <summary>
        /// To update the latest selected item in the layout.
        /// </summary>
        /// <param name="c">Newly selected item.</param>
        void IToolbar.UpdatePreviousSelectedItem(SfToolbarItem c)
        {
            ToolbarLayout?.UpdatePreviousSelectedItem(c);
        }

        /// <summary>
        /// To update the more item view.
        /// </summary>
        /// <param name="c">The updated item.</param>
        /// <param name="e">The last selected item.</param>
        void IToolbar.UpdateMoreItemView(SfToolbarItem c, SfToolbarItem e)
        {
            moreItemLayout?.UpdateMoreItemView(c, e);
        }

        #endregion

        #region IParentThemeElement implementation

        /// <summary>
        /// Get the theme dictionary.
        /// </summary>
        /// <returns>Returns the theme dictionary.</returns>
        ResourceDictionary IParentThemeElement.GetThemeDictionary()
        {
            return new SfToolbarStyles();
        }

        /// <summary>
        /// Occurs when the style is changed.
        /// </summary>
        /// <param name="controlName">Changed style type name.</param>
        /// <param name="styleName">Changed style name value.</param>
        void IThemeElement.OnControlThemeChanged(string controlName, string styleName)
        {
        }

        /// <summary>
        /// Occurs when the control style is changed.
        /// </summary>
        /// <param name="controlName">Changed style type name.</param>
        /// <param name="styleName">Changed style name value.</param>
        void IThemeElement.OnCommonThemeChanged(string controlName, string styleName)
        {

        }

        #endregion

        #region Overrides | Internal Methods 
        /// <summary>
        /// Dispose the SfToolbar.
        /// </summary>
        internal void Dispose()
        {
            // The children are copied to a list first, because removing from Children while
            // enumerating it would fail.
            var clonedChildren = Children.ToList();

            foreach (var view in clonedChildren)
            {
                Children.Remove(view);
            }

            if (ToolbarLayout != null)
            {
                // IterateItems and remove SfToolbarItem children
                for (int i = ToolbarLayout.Count() - 1; i >= 0; i--)
                {
                    if (ToolbarLayout.Children[i] is View view)
                    {
                        ToolbarLayout.Remove(view);
                    }
                }

                ToolbarLayout.Clear();
                ToolbarLayout = null;
            }

            Children.Clear();
            ToolbarLayout?.Clear();
        }

        /// <summary>
        /// To update the view onSizeChanged event when the parent width or height is set to zero.
        /// </summary>
        internal void UpdateOnSizeChanged()
        {
            // In MoreButton mode the layout is measured again and the items are re-split, because
            // a zero-sized parent leaves the earlier split stale. Other modes only need a new
            // measure.
            if (OverflowMode == ToolbarItemOverflowMode.MoreButton)
            {
                ToolbarLayout?.MeasureToolbarLayout();
                MoreItemLayoutCalculation();
            }
            else
            {
                InvalidateMeasure();
            }
            
            InvalidateDrawable();
        }

        /// <summary>
        /// On Handler changed.
        /// </summary>
        protected override void OnHandlerChanged()
        {
            base.OnHandlerChanged();

            // On the first handler the items are given their parent before the layout is built, so
            // the layout is created over items that already belong to this toolbar.
            if (this.ToolbarLayout == null)
            {
                SetToolbarItemParent();
                InitializeToolbarLayout();
            }
            
            // Handle the case where the handler is removed.
            if (this.Handler == null)
            {
                if (ToolbarLayout != null)
                {
                    this.Remove(ToolbarLayout);
                    ToolbarLayout.ClearLayoutChildren();
                    ToolbarLayout.Clear();
                    ToolbarLayout = null;
                }
                
                this.Dispose();
            }
        }

        /// <summary>
        /// Calculate the content's height and width.
        /// </summary>
        /// <param name="widthConstraint">Available width.</param>
        /// <param name="heightConstraint">Available height.</param>
        /// <returns>Returns the size of the content.</returns>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            if (ToolbarLayout == null)
            {
                return default;
            }

            bool isHorizontal = Orientation == ToolbarOrientation.Horizontal;
            // An unbounded constraint (infinity or NaN) falls back to a default size. A horizontal
            // toolbar becomes 300 by 56 and a vertical one 56 by 300.
            double width = double.IsFinite(widthConstraint) ? widthConstraint : (isHorizontal ? 300 : 56);
            double height = double.IsFinite(heightConstraint) ? heightConstraint : (isHorizontal ? 56 : 300);

            double adjustedWidth = width;
            double adjustedHeight = height;
            double layoutBackWidth = width;
            double layoutBackHeight = height;
            
            // Start measure from the available size to set the available size to the children
            double dividerThickness = this.DividedLineStrokeThickness;
            // The layout is given the full size first. The reductions below apply only to the
            // sizes passed to individual children.
            ToolbarLayout.UpdateAvailableSize(new Size(width, height));

            // The back icon is added on first measure, and layoutBackWidth or layoutBackHeight is
            // reduced by 56. For example, a width of 400 becomes 344.
            if (BackIcon != null && this.BackIcon.IsVisible)
            {
               UpdateBackIconSize(isHorizontal, ref layoutBackWidth,ref layoutBackHeight);
            }

            if (BackwardIcon != null && ForwardIcon != null)
            {
                if (BackwardIcon.IsVisible && ForwardIcon.IsVisible)
                {
                    if (isHorizontal)
                    {
                        // Both arrows and their dividers are taken from the main axis. With width
                        // 400 and a divider thickness of 1, this gives 400 - (48 + 1) * 2 = 302.
                        adjustedWidth -= (NavigationButtonSize + dividerThickness) * 2;
                    }
                    else
                    {
                        adjustedHeight -= (NavigationButtonSize + dividerThickness) * 2;
                    }
                }
            }

            // Space for the more button is reserved only when items have actually overflowed in
            // MoreButton mode. For example, 400 - (48 + 1) = 351.
            if (MoreItems != null && MoreItems.Count > 0)
            {
                if (this.OverflowMode == ToolbarItemOverflowMode.MoreButton)
                {
                    if (isHorizontal)
                    {
                        adjustedWidth -= MoreButtonSize + dividerThickness;
                    }
                    else
                    {
                        adjustedHeight -= MoreButtonSize + dividerThickness;
                    }
                }
            }

            // The scroll view gets the arrow-reduced size only while both arrows are visible. The
            // back icon size applies next, and the layout is reduced for the more button only
            // while that button is visible. Every other child is measured at the full size.
            foreach (var child in Children)
            {
                if (child is SfInteractiveScrollView && BackwardIcon != null && ForwardIcon != null && BackwardIcon.IsVisible && ForwardIcon.IsVisible)
                {
                    child.Measure(adjustedWidth, adjustedHeight);
                }
                else if (child is SfInteractiveScrollView && this.BackIcon != null && BackIcon.IsVisible)
                {
                    child.Measure(layoutBackWidth, layoutBackHeight);
                }
                else if (this is SfOverlayToolbar && child is SfToolbarLayout && this.BackIcon != null && BackIcon.IsVisible)
                {
                    child.Measure(layoutBackWidth, layoutBackHeight);
                }
                else if (child is SfToolbarLayout && MoreIcon != null && MoreIcon.IsVisible)
                {
                    child.Measure(adjustedWidth, adjustedHeight);
                }
                else
                    child.Measure(width, height);
            }

            var contentSize = ToolbarLayout.GetContentSize();

            // An overlay toolbar with a visible back icon checks overflow against the space left
            // beside the back icon, not the full size.
            if (this is SfOverlayToolbar && this.BackIcon != null && this.BackIcon.IsVisible)
            {
                HandleScrollType(isHorizontal, layoutBackWidth, layoutBackHeight, contentSize);
            }
            else
            {
                HandleScrollType(isHorizontal, width, height, contentSize);
            }
           
            // Flow direction is checked on every measure, so a change to right-to-left takes
            // effect on the next layout pass.
            var toolbarSize = GetToolbarSize(width, height, contentSize);
            UpdateToolbarLayoutFlowDirection();
            return toolbarSize;
        }

        /// <summary>
        /// Arrange the children layout with the given size.
        /// </summary>
        /// <param name="bounds">Available size of the content.</param>
        /// <returns>Returns the arranged size of the content.</returns>
        protected override Size ArrangeContent(Rect bounds)
        {
            bool isHorizontal = this.Orientation == ToolbarOrientation.Horizontal;
            
            // Any non-null BackIcon, visible or not, takes this branch, even outside Scroll mode.
            // With the icon hidden, every child fills the whole bounds.
            if (this.OverflowMode == ToolbarItemOverflowMode.Scroll || this.BackIcon != null)
            {
                bool isBackIconVisible = this.BackIcon?.IsVisible ?? false;
                
                if (!isBackIconVisible)
                {
                    foreach (var childToArrange in this.Children)
                    {
                        Rect childArrangeBounds = isHorizontal
                            ? new Rect(bounds.X, bounds.Y, bounds.Width, bounds.Height)
                            : new Rect(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                        childToArrange.Arrange(childArrangeBounds);
                    }

                    return bounds.Size;
                }

                ArrangeBackIconAndContent(bounds, isHorizontal);
            }
            else
            {
                bool isForwardButtonVisible = this.ForwardIcon?.IsVisible ?? false;
                bool isBackwardButtonVisible = this.BackwardIcon?.IsVisible ?? false;
                bool isMoreButtonVisible = this.MoreIcon?.IsVisible ?? false;

                // With no arrow or more button visible there is nothing to offset, so the base
                // arrangement is used.
                if (!isForwardButtonVisible && !isBackwardButtonVisible && !isMoreButtonVisible)
                {
                    return base.ArrangeContent(bounds);
                }

                double dividerThickness = this.DividedLineStrokeThickness;

                foreach (var child in Children)
                {
                    // Hidden children are skipped and keep their previous bounds.
                    if (child == null || !((View)child).IsVisible)
                    {
                        continue;
                    }

                    Rect childArrangeBounds;

                    if (child == this.BackwardIcon && isBackwardButtonVisible)
                    {
                        double width = isHorizontal ? this.BackwardIcon.DesiredSize.Width : bounds.Width;
                        double height = isHorizontal ? bounds.Height : this.BackwardIcon.DesiredSize.Height;
                        childArrangeBounds = new Rect(bounds.X, bounds.Y, width, height);
                    }
                    else if (child is SfInteractiveScrollView)
                    {
                        double posX, posY, width, height;

                        if (isHorizontal)
                        {
                            // Worked example: with bounds starting at 0, width 400, both arrows 48
                            // and a divider of 1, the scroll view starts at 49 and is 400 - (49 +
                            // 49) = 302 wide.
                            posX = (BackwardIcon != null) ? bounds.X + BackwardIcon.DesiredSize.Width + dividerThickness : bounds.X;
                            posY = bounds.Y;
                            width = bounds.Width - (posX + ((ForwardIcon != null) ? ForwardIcon.DesiredSize.Width + dividerThickness : 0.0));
                            height = bounds.Height;
                        }
                        else
                        {
                            posX = bounds.X;
                            posY = (BackwardIcon != null) ? bounds.Y + BackwardIcon.DesiredSize.Height + dividerThickness : bounds.Y;
                            width = bounds.Width;
                            height = bounds.Height - (posY + ((ForwardIcon != null) ? ForwardIcon.DesiredSize.Height + dividerThickness : 0.0));
                        }

                        childArrangeBounds = new Rect(posX, posY, width, height);
                    }
                    else if (child == this.ForwardIcon && isForwardButtonVisible)
                    {
                        // The forward arrow sits at the far end. For example, 400 - 48 = 352.
                        double posX = isHorizontal
                            ? bounds.Width - this.ForwardIcon.DesiredSize.Width : bounds.X;
                        double posY = isHorizontal
                            ? bounds.Y : bounds.Height - this.ForwardIcon.DesiredSize.Height;
                        double width = isHorizontal
                            ? this.ForwardIcon.DesiredSize.Width : bounds.Width;
                        double height = isHorizontal
                            ? bounds.Height : this.ForwardIcon.DesiredSize.Height;

                        childArrangeBounds = new Rect(posX, posY, width, height);
                    }
                    else if (child == this.MoreIcon)
                    {
                        // The more button sits at the far end of the main axis, in the same place
                        // the forward arrow uses.
                        double posX = isHorizontal
                            ? bounds.Width - this.MoreIcon.DesiredSize.Width : bounds.X;
                        double posY = isHorizontal
                            ? bounds.Y : bounds.Height - this.MoreIcon.DesiredSize.Height;
                        double width = isHorizontal
                            ? this.MoreIcon.DesiredSize.Width : bounds.Width;
                        double height = isHorizontal
                            ? bounds.Height : this.MoreIcon.DesiredSize.Height;

                        childArrangeBounds = new Rect(posX, posY, width, height);
                    }
                    else
                    {
                        if (isMoreButtonVisible && this.MoreIcon != null)
                        {
                            double width = isHorizontal
                                ? bounds.Width - this.MoreIcon.DesiredSize.Width + dividerThickness : bounds.Width;
                            double height = isHorizontal
                                ? bounds.Height : bounds.Height - this.MoreIcon.DesiredSize.Height;

                            childArrangeBounds = new Rect(bounds.X, bounds.Y, width, height);
                        }
                        else
                        {
                            childArrangeBounds = bounds;
                        }
                    }

                    child.Arrange(childArrangeBounds);
                }
            }

            return bounds.Size;
        }

        /// <summary>
        /// This method is used to draw the drawable content in the toolbar.
        /// </summary>
        /// <param name="canvas">The canvas object.</param>
        /// <param name="dirtyRect">The area to update the drawable content.</param>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            canvas.SaveState();

            bool isHorizontal = this.Orientation == ToolbarOrientation.Horizontal;

            if (isHorizontal)
            {
                // A horizontal toolbar is separated by vertical lines, and a vertical toolbar by
                // horizontal ones.
                DrawVerticalButtonSeparator(canvas, dirtyRect);
            }
            else
            {
                DrawHorizontalButtonSeparator(canvas, dirtyRect);
            }

            canvas.RestoreState();
        }

        #endregion

        #region Private Methods

        #region BindableProperty Changed Methods

        /// <summary>
        /// Occur when the <c>Items</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for Items.</param>
        /// <param name="oldValue">The old value of the Items.</param>
        /// <param name="newValue">The new value of the Items.</param>
        private static void OnToolbarItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            // The old collection's handler is removed before the new one is attached, so a
            // replaced collection no longer drives this toolbar.
            if (oldValue != null)
            {
                toolbar.RemoveToolbarItemParent();

                if (oldValue is ObservableCollection<BaseToolbarItem> ocoll)
                {
                    ocoll.CollectionChanged -= toolbar.OnToolbarItemsCollectionChanged;
                }
            }

            if (newValue != null)
            {
                if (newValue is ObservableCollection<BaseToolbarItem> ncoll)
                {
                    ncoll.CollectionChanged += toolbar.OnToolbarItemsCollectionChanged;
                }

                toolbar.SetToolbarItemParent();
                // Arrows, the scroll view or the more button left from the old items are removed.
                // The next measure builds them again for the new content.
                toolbar.ClearScrollMode();
                toolbar.ToolbarLayout?.UpdateLayout();
                toolbar.InvalidateMeasure();
                toolbar.InvalidateDrawable();
            }
        }

        /// <summary>
        /// Occur when the <c>OverflowMode</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for OverflowMode.</param>
        /// <param name="oldValue">The old value of the OverflowMode.</param>
        /// <param name="newValue">The new value of the OverflowMode.</param>
        private static void OnOverFlowModeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            // The order matters. Views that do not belong to the new mode are removed first, then
            // the new mode's buttons are prepared, and then overflow is split again.
            toolbar.ClearLayout();
            toolbar.OnScrollOptionChanged();
            toolbar.MoreItemLayoutCalculation();

            // In MoreButton mode the layout was already updated inside AddRemoveChildren.
            if (toolbar.OverflowMode != ToolbarItemOverflowMode.MoreButton)
            {
                toolbar.ToolbarLayout?.UpdateLayout();
            }
            toolbar.InvalidateDrawable();
        }

        /// <summary>
        /// Occur when the <c>ItemSpacing</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for ItemSpacing.</param>
        /// <param name="oldValue">The old value of the ItemSpacing.</param>
        /// <param name="newValue">The new value of the ItemSpacing.</param>
        private static void OnItemSpacingChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SfToolbar objectToolbar && objectToolbar.ToolbarLayout != null)
            {
                // Spacing changes how many items fit, so the overflow split is worked out again
                // before the layout is re-measured.
                objectToolbar.MoreItemLayoutCalculation();
                objectToolbar.ToolbarLayout.InvalidateLayoutMeasure();
            }
        }

        /// <summary>
        /// Occur when the <c>ToolTipSettings</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for ToolTipSettings.</param>
        /// <param name="oldValue">The old value of the ToolTipSettings.</param>
        /// <param name="newValue">The new value of the ToolTipSettings.</param>
        private static void OnToolTipSettingsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            // The old settings are detached from this toolbar and its binding context. The new
            // settings are parented and inherit the toolbar's BindingContext.
            if (oldValue is ToolbarToolTipSettings oldColorModel)
            {
                oldColorModel.BindingContext = null;
                if (oldColorModel.TextStyle != null)
                {
                    oldColorModel.Parent = null;
                }

                oldColorModel.Parent = null;
            }

            if (newValue is ToolbarToolTipSettings newColorModel)
            {
                newColorModel.Parent = toolbar;
                SetInheritedBindingContext(newColorModel, toolbar.BindingContext);
            }
        }

        /// <summary>
        /// Occur when the <c>ForwardButtonIconColorProperty</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for ForwardButtonIconColorProperty.</param>
        /// <param name="oldValue">The old value of the ForwardButtonIconColorProperty.</param>
        /// <param name="newValue">The new value of the ForwardButtonIconColorProperty.</param>
        private static void OnForwardButtonIconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            ToolbarIconButton? forwardIconButton = toolbar.ForwardIcon as ToolbarIconButton;

            // Only the default ToolbarIconButton arrows are recoloured. A templated arrow is left
            // as the template draws it.
            if (forwardIconButton != null && forwardIconButton is ToolbarIconButton && newValue is Color foreColor)
            {
                forwardIconButton.UpdateIconColor(foreColor);
            }
        }

        /// <summary>
        /// Occur when the <c>BackwardButtonIconColor</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for BackwardButtonIconColor.</param>
        /// <param name="oldValue">The old value of the BackwardButtonIconColor.</param>
        /// <param name="newValue">The new value of the BackwardButtonIconColor.</param>
        private static void OnBackwardButtonIconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            ToolbarIconButton? backwardIconButton = toolbar.BackwardIcon as ToolbarIconButton;

            if (backwardIconButton != null && backwardIconButton is ToolbarIconButton && newValue is Color foreColor)
            {
                backwardIconButton.UpdateIconColor(foreColor);
            }
        }

        /// <summary>
        /// Occur when the <c>MoreButtonIconColor</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for MoreButtonIconColor.</param>
        /// <param name="oldValue">The old value of the MoreButtonIconColor.</param>
        /// <param name="newValue">The new value of the MoreButtonIconColor.</param>
        private static void OnMoreButtonIconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            ToolbarIconButton? moreIconButton = toolbar.MoreIcon as ToolbarIconButton;

            if (moreIconButton != null && newValue is Color foreColor)
            {
                moreIconButton.UpdateIconColor(foreColor);
            }
        }

        /// <summary>
        /// Occur when the <c>ForwardButtonBackground</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for ForwardButtonBackground.</param>
        /// <param name="oldValue">The old value of the ForwardButtonBackground.</param>
        /// <param name="newValue">The new value of the ForwardButtonBackground.</param>
        private static void OnForwardButtonBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            // Backgrounds are set on the current view, whether it is default or templated. A view
            // created later reads the property when it is built.
            if (toolbar.ForwardIcon != null && newValue is Brush foreColor)
            {
                toolbar.ForwardIcon.Background = foreColor;
            }
        }

        /// <summary>
        /// Occur when the <c>BackwardButtonBackground</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for BackwardButtonBackground.</param>
        /// <param name="oldValue">The old value of the BackwardButtonBackground.</param>
        /// <param name="newValue">The new value of the BackwardButtonBackground.</param>
        private static void OnBackwardButtonBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            if (toolbar.BackwardIcon != null && newValue is Brush foreColor)
            {
                toolbar.BackwardIcon.Background = foreColor;
            }
        }

        /// <summary>
        /// Occur when the <c>MoreButtonBackground</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for MoreButtonBackground.</param>
        /// <param name="oldValue">The old value of the MoreButtonBackground.</param>
        /// <param name="newValue">The new value of the MoreButtonBackground.</param>
        private static void OnMoreButtonBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            if (toolbar.MoreIcon != null && newValue is Brush foreColor)
            {
                toolbar.MoreIcon.Background = foreColor;
            }
        }

        /// <summary>
        /// Occur when the <c>ForwardButtonHoverBackground</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for ForwardButtonHoverBackground.</param>
        /// <param name="oldValue">The old value of the ForwardButtonHoverBackground.</param>
        /// <param name="newValue">The new value of the ForwardButtonHoverBackground.</param>
        private static void OnForwardButtonHoverBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }
            ToolbarIconButton? forwardIconButton = toolbar.ForwardIcon as ToolbarIconButton;

            if (forwardIconButton != null && forwardIconButton is ToolbarIconButton && newValue is Brush foreColor)
            {
                // The hover brush is turned into a colour on each SfIconView inside the button.
                // Templated arrows are not affected.
                foreach (var child in forwardIconButton.Children)
                {
                    if (child is SfIconView view)
                    {
                        view.HighlightColor = ToolbarViewHelper.BrushToColorConverter(foreColor);
                    }
                }
            }
        }

        /// <summary>
        /// Occur when the <c>BackwardButtonHoverBackground</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for BackwardButtonHoverBackground.</param>
        /// <param name="oldValue">The old value of the BackwardButtonHoverBackground.</param>
        /// <param name="newValue">The new value of the BackwardButtonHoverBackground.</param>
        private static void OnBackwardButtonHoverBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            ToolbarIconButton? backwardIconButton = toolbar.BackwardIcon as ToolbarIconButton;

            if (backwardIconButton != null && backwardIconButton is ToolbarIconButton && newValue is Brush foreColor)
            {
                foreach (var child in backwardIconButton.Children)
                {
                    if (child is SfIconView view)
                    {
                        view.HighlightColor = ToolbarViewHelper.BrushToColorConverter(foreColor);
                    }
                }
            }
        }

        /// <summary>
        /// Occur when the <c>MoreButtonHoverBackground</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for MoreButtonHoverBackground.</param>
        /// <param name="oldValue">The old value of the MoreButtonHoverBackground.</param>
        /// <param name="newValue">The new value of the MoreButtonHoverBackground.</param>
        private static void OnMoreButtonHoverBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            ToolbarIconButton? moreIconButton = toolbar.MoreIcon as ToolbarIconButton;

            if (moreIconButton != null && moreIconButton is ToolbarIconButton && newValue is Brush foreColor)
            {
                foreach (var child in moreIconButton.Children)
                {
                    if (child is SfIconView view)
                    {
                        view.HighlightColor = ToolbarViewHelper.BrushToColorConverter(foreColor);
                    }
                }
            }
        }

        /// <summary>
        /// Occur when the <c>ForwardButtonHoverIconColor</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for ForwardButtonHoverIconColor.</param>
        /// <param name="oldValue">The old value of the ForwardButtonHoverIconColor.</param>
        /// <param name="newValue">The new value of the ForwardButtonHoverIconColor.</param>
        private static void OnForwardButtonHoverIconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            ToolbarIconButton? forwardIconButton = toolbar.ForwardIcon as ToolbarIconButton;
            // The hover icon colour goes to every SfIconView inside the default button.
            if (forwardIconButton != null && forwardIconButton is ToolbarIconButton && newValue is Color color)
            {
                foreach (var child in forwardIconButton.Children)
                {
                    if (child is SfIconView view)
                    {
                        view.HighlightTextColor = color;
                    }
                }
            }
        }

        /// <summary>
        /// Occur when the <c>BackwardButtonHoverIconColor</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for BackwardButtonHoverIconColor.</param>
        /// <param name="oldValue">The old value of the BackwardButtonHoverIconColor.</param>
        /// <param name="newValue">The new value of the BackwardButtonHoverIconColor.</param>
        private static void OnBackwardButtonHoverIconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            ToolbarIconButton? backwardIconButton = toolbar.BackwardIcon as ToolbarIconButton;
            if (backwardIconButton != null && backwardIconButton is ToolbarIconButton && newValue is Color color)
            {
                foreach (var child in backwardIconButton.Children)
                {
                    if (child is SfIconView view)
                    {
                        view.HighlightTextColor = color;
                    }
                }
            }
        }

        /// <summary>
        /// Occur when the <c>MoreButtonHoverIconColor</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for MoreButtonHoverIconColor.</param>
        /// <param name="oldValue">The old value of the MoreButtonHoverIconColor.</param>
        /// <param name="newValue">The new value of the MoreButtonHoverIconColor.</param>
        private static void OnMoreButtonHoverIconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            ToolbarIconButton? moreIconButton = toolbar.MoreIcon as ToolbarIconButton;
            if (moreIconButton != null && moreIconButton is ToolbarIconButton && newValue is Color color)
            {
                foreach (var child in moreIconButton.Children)
                {
                    if (child is SfIconView view)
                    {
                        view.HighlightTextColor = color;
                    }
                }
            }
        }

        /// <summary>
        /// Occur when the <c>SelectionMode</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for SelectionMode.</param>
        /// <param name="oldValue">The old value of the SelectionMode.</param>
        /// <param name="newValue">The new value of the SelectionMode.</param>
        private static void OnSelectionModePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            // Switching between Single and SingleDeselect keeps the current selection. Any other
            // change of mode clears the selection visuals and empties SelectedItems.
            if ((oldValue is ToolbarSelectionMode mode && mode == ToolbarSelectionMode.SingleDeselect
                && newValue is ToolbarSelectionMode newMode && newMode == ToolbarSelectionMode.Single)
                || (oldValue is ToolbarSelectionMode mode2 && mode2 == ToolbarSelectionMode.Single
                && newValue is ToolbarSelectionMode newMode2 && newMode2 == ToolbarSelectionMode.SingleDeselect))
            {
                return;
            }

            var selectedItems = toolbar.SelectedItems;
            if (selectedItems != null && selectedItems.Count > 0)
            {
                foreach (var item in selectedItems)
                {
                    if (item != null)
                    {
                        SfToolbarItem toolbarItem = item;
                        var view = toolbarItem.DefaultView as DefaultToolbarItemView;
                        view?.ClearSelection();
                    }
                }
            }

            // The list is emptied only after every view has been reset. Clearing it first would
            // leave items drawn as selected.
            toolbar.SelectedItems?.Clear();
        }

        /// <summary>
        /// Occur when the <c>DividedLineStrokeThickness</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for DividedLineStrokeThickness.</param>
        /// <param name="oldValue">The old value of the DividedLineStrokeThickness.</param>
        /// <param name="newValue">The new value of the DividedLineStrokeThickness.</param>
        private static void OnDividedLineStrokeThicknessChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A thickness change alters the space taken by dividers, so it needs a measure as well
            // as a redraw.
            UpdateToolbarState(bindable, true);
        }

        /// <summary>
        /// Occur when the <c>DividedLineStroke</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for DividedLineStroke.</param>
        /// <param name="oldValue">The old value of the DividedLineStroke.</param>
        /// <param name="newValue">The new value of the DividedLineStroke.</param>
        private static void OnDividedLineStrokeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A colour change only needs a redraw.
            UpdateToolbarState(bindable, false);
        }
        /// <summary>
        /// Occur when the <c>BackwardButtonTemplate</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for BackwardButtonTemplate.</param>
        /// <param name="oldValue">The old value of the BackwardButtonTemplate.</param>
        /// <param name="newValue">The new value of the BackwardButtonTemplate.</param>
        private static void OnBackwardButtonTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            // Remove old back view.
            if (toolbar.BackwardIcon != null)
            {
                toolbar?.Children.Remove(toolbar.BackwardIcon);
                toolbar!.BackwardIcon = null;
            }

            // Create new back view.
            toolbar?.CreateArrowButtons();
        }

        /// <summary>
        /// Occur when the <c>ForwardButtonTemplate</c> bindable property is changed.
        /// </summary>
        /// <param name="bindable">The bindable object for ForwardButtonTemplate.</param>
        /// <param name="oldValue">The old value of the ForwardButtonTemplate.</param>
        /// <param name="newValue">The new value of the ForwardButtonTemplate.</param>
        private static void OnForwardButtonTemplateChanged(BindableObject bindable, object oldValue, object newValue)

        {
            if (bindable is not SfToolbar toolbar)
            {
                return;
            }

            // Remove old forward view.
            if (toolbar.ForwardIcon != null)
            {
                toolbar?.Children.Remove(toolbar.ForwardIcon);
                toolbar!.ForwardIcon = null;
            }

            // Create new forward view.
            toolbar?.CreateArrowButtons();
        }

        /// <summary>
        /// Update the toolbar state.
        /// </summary>
        /// <param name="bindable">The BindableObject.</param>
        /// <param name="issize">Indicates if size should be updated.</param>
        private static void UpdateToolbarState(BindableObject bindable, bool issize)
        {
            if (bindable is SfOverlayToolbar overlayToolbar)
            {
                // An overlay toolbar is refreshed only while it uses the default back icon with no
                // template.
                if (overlayToolbar.BackIconTemplate == null && overlayToolbar.BackIcon != null)
                {
                    if (issize)
                    {
                        overlayToolbar.InvalidateMeasure();
                    }
                    overlayToolbar.InvalidateDrawable();
                }
            }
            else if (bindable is SfToolbar toolbar)
            {
                // A regular toolbar is refreshed only when its current mode's buttons are visible,
                // since only those draw dividers.
                if (toolbar.OverflowMode == ToolbarItemOverflowMode.NavigationButtons)
                {
                    if (toolbar.BackwardIcon != null && toolbar.ForwardIcon != null
                        && toolbar.BackwardIcon.IsVisible && toolbar.ForwardIcon.IsVisible)
                    {
                        if (issize)
                        {
                            toolbar.InvalidateMeasure();
                        }
                        toolbar.InvalidateDrawable();
                    }
                }

                if (toolbar.OverflowMode == ToolbarItemOverflowMode.MoreButton)
                {
                    if (toolbar.MoreIcon != null && toolbar.MoreIcon.IsVisible)
                    {
                        if (issize)
                        {
                            toolbar.InvalidateMeasure();
                        }
                        toolbar.InvalidateDrawable();
                    }
                }
            }
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// Set the dynamic colors of a toolbar.
        /// </summary>
        private void SetDynamicResources()
        {
            // Theme keys are bound through dynamic resources, so a theme change replaces the
            // defaults from the property declarations.
            SetDynamicResource(ForwardButtonHoverBackgroundProperty, "SfToolbarForwardButtonHoverBackground");
            SetDynamicResource(BackwardButtonHoverBackgroundProperty, "SfToolbarBackwardButtonHoverBackground");
            SetDynamicResource(MoreButtonHoverBackgroundProperty, "SfToolbarMoreButtonHoverBackground");
            SetDynamicResource(ForwardButtonHoverIconColorProperty, "SfToolbarForwardButtonHoverIconColor");
            SetDynamicResource(BackwardButtonHoverIconColorProperty, "SfToolbarBackwardButtonHoverIconColor");
            SetDynamicResource(MoreButtonHoverIconColorProperty, "SfToolbarMoreButtonHoverIconColor");
            SetDynamicResource(DividedLineStrokeProperty, "SfToolbarButtonSeparatorColor");
            SetDynamicResource(BackWardButtonIconDisabledColorProperty, "SfToolbarBackWardIconDisableColor");
            SetDynamicResource(ForwardButtonIconDisabledColorProperty, "SfToolbarForwardIconDisableColor");
        }

        /// <summary>
        /// Occurs when the more button touch interaction.
        /// </summary>
        /// <param name="obj">The object that contains event data.</param>
        private void InvokeMoreItemTapped(string obj)
        {
            ToolbarMoreButtonTappedEventArgs args = new ToolbarMoreButtonTappedEventArgs() { ToolbarItems = MoreItems };
            (this as IToolbar).TriggerMoreItemTappedCommand(args);
            // A handler or command can set Cancel to keep the popup from being created or
            // reopened. MoreItems has already been passed in the args either way.
            if (args.Cancel)
            {
                return;
            }

            // The first tap builds the popup and shows it. Later taps only reposition it, resize
            // it and reopen it.
            if (moreItemPopup == null)
            {
                InitializeMoreItemPopup();
            }
            else
            {
                UpdatePopup();
            }
        }

        /// <summary>
        /// Occurs when more item tapped.
        /// </summary>
        private void InvokeMoreItemsChanged()
        {
            (this as IToolbar).TriggerMoreItemChangedCommand(new ToolbarMoreItemsChangedEventArgs() { ToolbarItems = MoreItems });
        }

        /// <summary>
        /// Initialize the <see cref="SfToolbarLayout"/>.
        /// </summary>
        private void InitializeToolbarLayout()
        {
            ToolbarLayout = new SfToolbarLayout(this);
            LayoutOptions horizontalAndVerticalOption = ToolbarHelper.GetLayoutOptions(ToolbarItemAlignment.Center);

            // The layout is centred along the main axis and fills the cross axis.
            if (Orientation == ToolbarOrientation.Horizontal)
            {
                ToolbarLayout.HorizontalOptions = horizontalAndVerticalOption;
                ToolbarLayout.VerticalOptions = LayoutOptions.Fill;
            }
            else
            {
                ToolbarLayout.VerticalOptions = horizontalAndVerticalOption;
                ToolbarLayout.HorizontalOptions = LayoutOptions.Fill;
            }

            Add(ToolbarLayout);
        }

        /// <summary>
        /// To handle scroll for all optional scrolling available scenario.
        /// </summary>
        /// <param name="isHorizontal">The value whether scrolling is horizontal or vertical.</param>
        /// <param name="width">Calculated width.</param>
        /// <param name="height">Calculated height.</param>
        /// <param name="contentSize">The size of the contents.</param>
        private void HandleScrollType(bool isHorizontal, double width, double height, Size contentSize)
        {
            // Overflow is tested only along the orientation axis. Content that is too tall in a
            // horizontal toolbar does not count as overflow.
            if (((isHorizontal && contentSize.Width > width) || (!isHorizontal && contentSize.Height > height)))
            {
                // Any non-null BackIcon forces plain scrolling whatever OverflowMode is.
                // MoreButton mode adds nothing here, because its overflow is handled in
                // MoreItemLayoutCalculation.
                if (this.OverflowMode == ToolbarItemOverflowMode.Scroll || this.BackIcon != null)
                {
                    AddScrollView(isHorizontal, width, height);
                }
                else if (this.OverflowMode == ToolbarItemOverflowMode.NavigationButtons)
                {
                    AddScrollView(isHorizontal, width, height);
                    AddArrowButtons(width, height);
                }
            }
            else
            {
                // When the content fits, the scroll view is taken down and the arrows are hidden.
                ResetScrollView(width, height);
            }
        }

        /// <summary>
        /// To add the scroll view when overflow mode is scroll.
        /// </summary>
        /// <param name="isHorizontal">The value whether scrolling is horizontal or vertical.</param>
        /// <param name="width">The available width.</param>
        /// <param name="height">The available height.</param>
        private void AddScrollView(bool isHorizontal, double width, double height)
        {
            // The layout must be removed from this toolbar before it becomes the scroll view
            // content, because a view can have only one parent.
            if (this.ToolbarLayout != null && Children.Contains(this.ToolbarLayout))
            {
                Remove(this.ToolbarLayout);
            }

            // The scroll view is created once and reused. Its scroll bars stay hidden, so
            // scrolling is done by swipe or the arrows.
            if (ScrollView == null)
            {
                ScrollView = new SfInteractiveScrollView();
                ScrollView.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
                ScrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
                // The scroll orientation is fixed when the scroll view is created. Clearing the
                // layout drops the scroll view, so the next one picks up the current orientation.
                ScrollView.Orientation = isHorizontal ? Microsoft.Maui.ScrollOrientation.Horizontal : Microsoft.Maui.ScrollOrientation.Vertical;
                ScrollView.ScrollChanged += OnScrollViewScrollChanged;
            }

            // Add scroll view only if not already added
            if (!this.Children.Contains(this.ScrollView))
            {
                ScrollView!.Content = this.ToolbarLayout;
                this.Add(this.ScrollView);

                foreach (var child in Children)
                {
                    child.Measure(width, height);
                }
            }
        }

        /// <summary>
        /// Fired when the ScrollChanged has been triggered in ScrollView.
        /// </summary>
        /// <param name="sender">The sender object that triggeres this event.</param>
        /// <param name="e">The events args.</param>
        private void OnScrollViewScrollChanged(object? sender, ScrollChangedEventArgs e)
        {
            // The arrow states are also updated here, so scrolling by swipe enables and disables
            // the arrows just as their clicks do.
            ScrollChanged?.Invoke(sender, e);

            if (OverflowMode == ToolbarItemOverflowMode.NavigationButtons)
            {
                UpdateNavigationButtonsOnScroll(e.ScrollX, e.ScrollY);
            }
        }

        /// <summary>
        /// To update the navigation buttons based on scroll position.
        /// </summary>
        /// <param name="scrollX">The scroll X position.</param>
        /// <param name="scrollY">The scroll Y position.</param>
        private void UpdateNavigationButtonsOnScroll(double scrollX, double scrollY)
        {
            if (ToolbarLayout == null || BackwardIcon == null || ForwardIcon == null)
            {
                return;
            }

            var contentSize = ToolbarLayout.GetContentSize();

            if (Orientation == ToolbarOrientation.Horizontal)
            {
                // For example, with Width 400 and two 48 wide arrows the viewport is 304. Content
                // 600 wide gives maxScrollX 296. The backward arrow is disabled at 0 and the
                // forward arrow at 296 or beyond.
                double iconWidth = BackwardIcon.Width + ForwardIcon.Width;
                double availableWidth = this.Width - iconWidth;
                // Math.Max keeps the limit at 0 when the content fits. In that case a scroll
                // position of 0 disables both arrows.
                double maxScrollX = Math.Max(0, contentSize.Width - availableWidth);

                // Update backward button state
                if (scrollX <= 0)
                {
                    BackwardIcon.IsEnabled = false;
                    ToolbarHelper.UpdateBackwardButtonIconColor(BackwardIcon, this.BackwardButtonIconColor, this.BackwardButtonIconDisabledColor);
                }
                else
                {
                    BackwardIcon.IsEnabled = true;
                    ToolbarHelper.UpdateBackwardButtonIconColor(BackwardIcon, this.BackwardButtonIconColor, this.BackwardButtonIconDisabledColor);
                }

                // Update forward button state
                if (scrollX >= maxScrollX)
                {
                    ForwardIcon.IsEnabled = false;
                    ToolbarHelper.UpdateForwardButtonIconColor(ForwardIcon, this.ForwardButtonIconColor, this.ForwardButtonIconDisabledColor);
                }
                else
                {
                    ForwardIcon.IsEnabled = true;
                    ToolbarHelper.UpdateForwardButtonIconColor(ForwardIcon, this.ForwardButtonIconColor, this.ForwardButtonIconDisabledColor);
                }
            }
            else
            {
                // This is the vertical counterpart, using heights. With Height 300, 48 high arrows
                // and content 500 high, maxScrollY is 296.
                double iconHeight = BackwardIcon.Height + ForwardIcon.Height;
                double availableHeight = this.Height - iconHeight;
                double maxScrollY = Math.Max(0, contentSize.Height - availableHeight);

                // Update backward button state
                if (scrollY <= 0)
                {
                    BackwardIcon.IsEnabled = false;
                    ToolbarHelper.UpdateBackwardButtonIconColor(BackwardIcon, this.BackwardButtonIconColor, this.BackwardButtonIconDisabledColor);
                }
                else
                {
                    BackwardIcon.IsEnabled = true;
                    ToolbarHelper.UpdateBackwardButtonIconColor(BackwardIcon, this.BackwardButtonIconColor, this.BackwardButtonIconDisabledColor);
                }

                // Update forward button state
                if (scrollY >= maxScrollY)
                {
                    ForwardIcon.IsEnabled = false;
                    ToolbarHelper.UpdateForwardButtonIconColor(ForwardIcon, this.ForwardButtonIconColor, this.ForwardButtonIconDisabledColor);
                }
                else
                {
                    ForwardIcon.IsEnabled = true;
                    ToolbarHelper.UpdateForwardButtonIconColor(ForwardIcon, this.ForwardButtonIconColor, this.ForwardButtonIconDisabledColor);
                }
            }
        }
        
        /// <summary>
        /// Get the actual size of the content.
        /// </summary>
        /// <param name="availableWidth">The available width.</param>
        /// <param name="availableHeight">The available height.</param>
        /// <param name="size">The actual size of the content.</param>
        /// <returns>The final toolbar size.</returns>
        private Size GetToolbarSize(double availableWidth, double availableHeight, Size size)
        {
            if (HorizontalOptions.Alignment == LayoutAlignment.Fill)
            {
                // Fill alignment takes the whole finite space whatever the content size. Otherwise
                // the content size is used, capped at the space available; content 500 wide in 300
                // becomes 300.
                size.Width = double.IsFinite(availableWidth) ? availableWidth : size.Width;
            }
            else
            {
                size.Width = (size.Width > availableWidth) ? availableWidth : size.Width;
            }

            if (VerticalOptions.Alignment == LayoutAlignment.Fill)
            {
                size.Height = double.IsFinite(availableHeight) ? availableHeight : size.Height;
            }
            else
            {
                size.Height = (size.Height > availableHeight) ? availableHeight : size.Height;
            }

            return size;
        }

        /// <summary>
        /// To add arrow buttons.
        /// </summary>
        /// <param name="availableWidth">The available width.</param>
        /// <param name="availableHeight">The available height.</param>
        private void AddArrowButtons(double availableWidth, double availableHeight)
        {
            // Arrow buttons are created on demand. A template change sets one of them to null, and
            // this call recreates it.
            if (BackwardIcon == null || ForwardIcon == null)
            {
                CreateArrowButtons();
            }

            if (BackwardIcon == null || ForwardIcon == null)
            {
                return;
            }

            // An icon is added and measured only when it is not already a child, so repeated
            // measure passes do not add it twice.
            if (!Children.Contains(BackwardIcon))
            {
                Add(BackwardIcon);
                this.BackwardIcon.Measure(availableWidth, availableHeight);
            }

            if (!Children.Contains(ForwardIcon))
            {
                Add(ForwardIcon);
                this.ForwardIcon.Measure(availableWidth, availableHeight);

                // Once the forward arrow is added, the arrows' extent is taken from the available
                // size. With 400 and two 48 wide arrows, the layout and scroll view are measured
                // again at 304.
                if (this.Orientation == ToolbarOrientation.Horizontal)
                {
                    availableWidth = availableWidth - (this.BackwardIcon.DesiredSize.Width + this.ForwardIcon.DesiredSize.Width);
                }
                else
                {
                    availableHeight = availableHeight - (this.BackwardIcon.DesiredSize.Height + this.ForwardIcon.DesiredSize.Height);
                }
                ToolbarLayout?.UpdateAvailableSize(new Size(availableWidth, availableHeight));

                ScrollView?.Measure(availableWidth, availableHeight);
            }

            // Arrows hidden earlier by ResetScrollView are shown again whenever the content
            // overflows.
            this.BackwardIcon.IsVisible = true;
            this.ForwardIcon.IsVisible = true;
        }

        /// <summary>
        /// Create the forward and backward arrow buttons.
        /// </summary>
        private void CreateArrowButtons()
        {
            bool isHorizontal = this.Orientation == ToolbarOrientation.Horizontal;
            double iconWidth = ToolbarHelper.GetIconWidth();

            // Each arrow's starting enabled state follows the current scroll position. When
            // ScrollView is null, both end checks return false, so both arrows start enabled.
            if (ForwardIcon == null)
            {
                ForwardIcon = CreateArrowButton(true, isHorizontal, iconWidth);
                ForwardIcon.IsEnabled = !IsScrollEnd();
            }

            if (BackwardIcon == null)
            {
                BackwardIcon = CreateArrowButton(false, isHorizontal, iconWidth);
                BackwardIcon.IsEnabled = !IsScrollStart();
            }
        }

        /// <summary>
        /// To create forward and backward arrow button.
        /// </summary>
        /// <param name="isForward">A value indicating whether it's forward or backward button.</param>
        /// <param name="isHorizontal">A value indicating whether the orientation is horizontal.</param>
        /// <param name="iconWidth">The icon width.</param>
        /// <returns>Return view of type <see cref="SfIconView"/> and <see cref="DataTemplate"/>.</returns>
        private View CreateArrowButton(bool isForward, bool isHorizontal, double iconWidth)
        {
            DataTemplate? arrowButtonTemplate = isForward ? ForwardButtonTemplate : BackwardButtonTemplate;

            if (arrowButtonTemplate == null)
            {
                return CreateDefaultArrowButton(isForward, isHorizontal, iconWidth);
            }
            else
            {
                return CreateTemplatedArrowButton(isForward, isHorizontal, arrowButtonTemplate);
            }
        }

        /// <summary>
        /// To create default arrow button.
        /// </summary>
        /// <param name="isForward">A value indicating whether it's forward or backward button.</param>
        /// <param name="isHorizontal">A value indicating whether the orientation is horizontal.</param>
        /// <param name="iconWidth">The icon width.</param>
        /// <returns>Return view of type <see cref="SfIconView"/>.</returns>
        private ToolbarIconButton CreateDefaultArrowButton(bool isForward, bool isHorizontal, double iconWidth)
        {
            // The arrow starts in its disabled colour when it is created at the matching end of
            // the scroll range.
            var iconColor = isForward ? (IsScrollEnd() ? this.ForwardButtonIconDisabledColor : this.ForwardButtonIconColor) : (IsScrollStart() ? this.BackwardButtonIconDisabledColor : this.BackwardButtonIconColor);
            var background = isForward ? this.ForwardButtonBackground : this.BackwardButtonBackground;
            var hoveredIconColor = isForward ? this.ForwardButtonHoverIconColor : this.BackwardButtonHoverIconColor;
            var forwardOrBackwardText = isForward ? "ForwardButton" : "BackwardButton";
            // Semantics ids are 1 for forward and 0 for backward, the same id the more button
            // uses.
            var idValue = isForward ? 1 : 0;
            var nodeText = isForward ? "Forward" : "Backward";
            var icon = isForward
                ? (isHorizontal ? SfIcon.ChevronRight : SfIcon.ChevronDown)
                : (isHorizontal ? SfIcon.ChevronLeft : SfIcon.ChevronUp);

            var textElement = new TextStyle
            {
                TextColor = iconColor,
                FontSize = 24
            };

            SemanticsNode sfIconNode = new SemanticsNode
            {
                Id = idValue,
                Text = nodeText,
                IsTouchEnabled = true,
                OnClick = (node) =>
                {
                    if (isForward)
                    {
                        this.OnForwardButtonClicked(string.Empty);
                    }
                    else
                    {
                        this.OnBackwardButtonClicked(string.Empty);
                    }
                },
            };

            var iconView = new SfIconView(icon, textElement, string.Empty, iconColor, hoveredIconColor, false, false, null, false, sfIconNode,  null)
                {
                    SelectionCornerRadius = 0,
                };

            ToolbarIconButton arrowButton = new ToolbarIconButton(iconView, forwardOrBackwardText, this, true, true, true);
            arrowButton.Clicked += isForward ? this.OnForwardButtonClicked : this.OnBackwardButtonClicked;
            arrowButton.Background = background;

            // Only the main-axis extent is fixed. The cross-axis size is left to the arrange step,
            // which stretches the arrow across the toolbar.
            if (isHorizontal)
            {
                arrowButton.WidthRequest = iconWidth;
            }
            else
            {
                arrowButton.HeightRequest = iconWidth;
            }

            return arrowButton;
        }

        /// <summary>
        /// To create the templated arrow button.
        /// </summary>
        /// <param name="isForward">A value indicating whether it's forward or backward button.</param>
        /// <param name="isHorizontal">A value indicating whether the orientation is horizontal.</param>
        /// <param name="arrowButtonTemplate">The arrow button template.</param>
        /// <returns>Return view of type <see cref="View"/>.</returns>
        private View CreateTemplatedArrowButton(bool isForward, bool isHorizontal, DataTemplate arrowButtonTemplate)
        {
            // A templated arrow is sized from the toolbar's current Width or Height when it is
            // created. It does not follow later resizing.
            var templateView = ToolbarHelper.CreateTemplateView(arrowButtonTemplate, Items);

            if (isHorizontal)
            {
                templateView.WidthRequest = NavigationButtonSize;
                templateView.HeightRequest = Height;
            }
            else
            {
                templateView.WidthRequest = Width;
                templateView.HeightRequest = NavigationButtonSize;
            }

            // A templated view has no Clicked event, so a tap gesture is attached to route into
            // the same scroll logic.
            var tapGestureRecognizer = new TapGestureRecognizer();

            if (isForward)
            {
                tapGestureRecognizer.Tapped += OnForwardButtonTapped;
            }
            else
            {
                tapGestureRecognizer.Tapped += OnBackwardButtonTapped;
            }

            templateView.GestureRecognizers.Add(tapGestureRecognizer);

            return templateView;
        }

        /// <summary>
        /// To add more icon.
        /// </summary>
        private void AddMoreIcon()
        {
            // If the icon is already a child but hidden, the layout is shrunk before the icon is
            // shown. This keeps the more button from covering the last item.
            if (MoreIcon != null && Children.Contains(MoreIcon))
            {
                if (!MoreIcon.IsVisible)
                {
                    UpdateToolbarLayoutSize(true);
                    MoreIcon.IsVisible = true;
                }
            }
            else
            {
                // When the icon exists but was removed from Children, it is added back without
                // being rebuilt.
                if (MoreIcon == null)
                {
                    CreateMoreIcon();
                }
                else if (MoreIcon is ToolbarIconButton view)
                {
                    view.Clicked += InvokeMoreItemTapped;
                }

                if (MoreIcon == null)
                {
                    return;
                }

                Add(MoreIcon);
                // The icon is measured against the toolbar's current size before
                // UpdateToolbarLayoutSize reads its DesiredSize.
                MoreIcon.Measure(this.Width, this.Height);
                UpdateToolbarLayoutSize(true);
            }
        }

        /// <summary>
        /// Set the toolbar parent for toolbar item when tollbar items are added.
        /// </summary>
        private void SetToolbarItemParent()
        {
            foreach (BaseToolbarItem toolbarItem in Items!)
            {
                if (toolbarItem.Parent == null)
                {
                    toolbarItem.Parent = this;
                }
            }
        }

        /// <summary>
        /// Remove the parent SfToolbar instance when clearing the ToolbarItems collection.
        /// </summary>
        private void RemoveToolbarItemParent()
        {
            foreach (BaseToolbarItem toolbarItem in Items!)
            {
                if (toolbarItem.Parent != null)
                {
                    toolbarItem.Parent = null;
                }
            }
        }

        /// <summary>
        /// Clear the scroll mode based on toolbar size.
        /// </summary>
        private void ClearScrollMode()
        {
            // Only the parts that belong to the current mode are removed. The layout is returned
            // to this toolbar when it was inside the scroll view.
            if (OverflowMode == ToolbarItemOverflowMode.NavigationButtons)
            {
                if (ForwardIcon != null)
                {
                    Children.Remove(ForwardIcon);
                    ForwardIcon = null;
                }

                if (BackwardIcon != null)
                {
                    Children.Remove(BackwardIcon);
                    BackwardIcon = null;
                }

                if (ScrollView != null && Children.Contains(ScrollView))
                {
                    Remove(ScrollView);
                    ScrollView.Content = null;
                    ScrollView = null;
                    if (ToolbarLayout != null && !Children.Contains(ToolbarLayout))
                    {
                        Children.Add(ToolbarLayout);
                    }
                }
            }

            if (OverflowMode == ToolbarItemOverflowMode.MoreButton)
            {
                if (MoreIcon != null)
                {
                    Children.Remove(MoreIcon);
                    MoreIcon = null;
                    // The overflow list is emptied along with the more button, so stale items are
                    // not offered.
                    MoreItems?.Clear();
                }
            }
        }

        /// <summary>
        /// Remove the childrens based on the overflow mode.
        /// </summary>
        private void ClearLayout()
        {
            // Arrows are removed only when the mode is no longer NavigationButtons. The scroll
            // view is always removed, and the more button only outside MoreButton mode.
            if (OverflowMode != ToolbarItemOverflowMode.NavigationButtons)
            {
                if (ForwardIcon != null && Children.Contains(ForwardIcon))
                {
                    Children.Remove(ForwardIcon);
                    ForwardIcon = null;
                }

                if (BackwardIcon != null && Children.Contains(BackwardIcon))
                {
                    Children.Remove(BackwardIcon);
                    BackwardIcon = null;
                }
            }

            if (ScrollView != null && Children.Contains(ScrollView))
            {
                Remove(ScrollView);
                ScrollView.Content = null;
                ScrollView = null;
                // Once the scroll view is gone, the layout becomes a direct child again so it
                // stays in the tree.
                if (ToolbarLayout != null && !Children.Contains(ToolbarLayout))
                {
                    Children.Add(ToolbarLayout);
                }
            }

            if (MoreIcon != null && Children.Contains(MoreIcon) && OverflowMode != ToolbarItemOverflowMode.MoreButton)
            {
                Children.Remove(MoreIcon);
                MoreIcon = null;
                MoreItems?.Clear();
            }
        }

        /// <summary>
        /// Create the more button.
        /// </summary>
        private void CreateMoreIcon()
        {
            Color iconColor = this.MoreButtonIconColor;
       
            var textElement = new TextStyle
            {
                TextColor = iconColor,
                FontSize = 18
            };
            SemanticsNode sfIconNode = new SemanticsNode
            {
                Id = 0,
                Text = "More Items",
                IsTouchEnabled = true,
                OnClick = moreButtonNode =>
                {
                    this.InvokeMoreItemTapped(string.Empty);
                }
            };

            var iconView = new SfIconView(SfIcon.Ellipsis, textElement, string.Empty, iconColor, this.MoreButtonHoverIconColor, false, false, null, false, sfIconNode, null);
            ToolbarIconButton arrowButton = new ToolbarIconButton(iconView, "MoreItems", this, true, true, true);

            if (Orientation == ToolbarOrientation.Horizontal)
            {
                arrowButton.WidthRequest = NavigationButtonSize;
            }
            else
            {
                arrowButton.HeightRequest = NavigationButtonSize;
            }

            arrowButton.Background = MoreButtonBackground;
            arrowButton.Clicked += InvokeMoreItemTapped;
            arrowButton.UpdateIconColor(iconColor);

            this.MoreIcon = arrowButton;
        }

        /// <summary>
        /// Reset the ScrollView content when overflow mode is more button.
        /// </summary>
        /// <param name="availableWidth">The available width.</param>
        /// <param name="availableHeight">The available height.</param>
        private void ResetScrollView(double availableWidth, double availableHeight)
        {
            // The scroll view is taken down only in the modes that use it. The layout is
            // reattached, and everything is measured again at the given size.
            if (ToolbarLayout == null)
            {
                return;
            }

            if (OverflowMode == ToolbarItemOverflowMode.Scroll || OverflowMode == ToolbarItemOverflowMode.NavigationButtons)
            {
                if (ScrollView != null && Children.Contains(ScrollView))
                {
                    Remove(ScrollView);
                    ScrollView.Content = null;
                    ScrollView = null;

                    if (!Children.Contains(ToolbarLayout))
                    {
                        Children.Add(ToolbarLayout);
                    }

                    foreach (var child in Children)
                    {
                        child.Measure(availableWidth, availableHeight);
                    }
                }
            }

            // Arrows are hidden but kept, so AddArrowButtons can show them again without
            // rebuilding.
            if (OverflowMode == ToolbarItemOverflowMode.NavigationButtons)
            {
                if (BackwardIcon != null)
                {
                    BackwardIcon.IsVisible = false;
                }

                if (ForwardIcon != null)
                {
                    ForwardIcon.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Invoked even when the forward arrow is being clicked.
        /// </summary>
        /// <param name="obj">The object associated with the forward button clicked event.</param>
        private void OnForwardButtonClicked(string obj)
        {
            if (ScrollView == null || ToolbarLayout == null || BackwardIcon == null || ForwardIcon == null)
            {
                return;
            }

            var size = ToolbarLayout.GetContentSize();

            if (Orientation == ToolbarOrientation.Horizontal)
            {
                double scrollX = ScrollView.ScrollX;
                double iconWidth = BackwardIcon.Width + ForwardIcon.Width;
                double actualWidth = this.Width - iconWidth;

                // Worked example: with Width 400, two 48 wide arrows and content 600 wide, the
                // viewport is 304. From 0, the check is 304 + 50 + 0 = 354, which is below 600, so
                // the view scrolls to 50. From 250 the sum is 604, so it clamps to 296 and the
                // forward arrow is disabled.
                if (actualWidth + ScrollStep + scrollX < size.Width)
                {
                    // Leaving position 0 is the only moment the backward arrow changes state on a
                    // forward step, so it is enabled here.
                    if (scrollX == 0)
                    {
                        BackwardIcon.IsEnabled = true;
                        ToolbarHelper.UpdateBackwardButtonIconColor(BackwardIcon, this.BackwardButtonIconColor, this.BackwardButtonIconDisabledColor);
                    }

                    scrollX += ScrollStep;
                }
                else
                {
                    // The last step lands exactly on the end instead of overshooting. The backward
                    // click checks for that exact value when it re-enables the forward arrow.
                    scrollX = size.Width - actualWidth;
                    ForwardIcon.IsEnabled = false;
                    ToolbarHelper.UpdateForwardButtonIconColor(ForwardIcon, this.ForwardButtonIconColor, this.ForwardButtonIconDisabledColor);
                }

                ScrollView.ScrollToX(scrollX, false);
            }
            else
            {
                double scrollY = ScrollView.ScrollY;
                double iconHeight = BackwardIcon.Height + ForwardIcon.Height;
                double actualHeight = this.Height - iconHeight;

                // This is the vertical counterpart, with heights and ScrollY, using the same 50
                // step.
                if (scrollY + actualHeight + ScrollStep < size.Height)
                {
                    if (scrollY == 0)
                    {
                        BackwardIcon.IsEnabled = true;
                        ToolbarHelper.UpdateBackwardButtonIconColor(BackwardIcon, this.BackwardButtonIconColor, this.BackwardButtonIconDisabledColor);
                    }

                    scrollY += ScrollStep;
                }
                else
                {
                    scrollY = size.Height - actualHeight;
                    ForwardIcon.IsEnabled = false;
                    ToolbarHelper.UpdateForwardButtonIconColor(ForwardIcon, this.ForwardButtonIconColor, this.ForwardButtonIconDisabledColor);
                }

                ScrollView.ScrollToY(scrollY, false);
            }
        }

        /// <summary>
        /// Invoked even when the backward arrow is being clicked.
        /// </summary>
        /// <param name="obj">The object associated with the backward button clicked event.</param>
        private void OnBackwardButtonClicked(string obj)
        {
            if (ScrollView == null || ToolbarLayout == null || BackwardIcon == null || ForwardIcon == null)
            {
                return;
            }

            if (Orientation == ToolbarOrientation.Horizontal)
            {
                double x = ScrollView.ScrollX;
                if (x > 0)
                {
                    // The forward arrow is re-enabled only when the view sits exactly at the end
                    // value set by the last forward step.
                    if (ToolbarLayout.GetContentSize().Width - ((this.Width - (BackwardIcon.Width + ForwardIcon.Width))) == x)
                    {
                        ForwardIcon.IsEnabled = true;
                        ToolbarHelper.UpdateForwardButtonIconColor(ForwardIcon, this.ForwardButtonIconColor, this.ForwardButtonIconDisabledColor);
                    }

                    // The step back is clamped at 0. For example, 296 becomes 246, and 30 becomes
                    // 0, which disables the backward arrow.
                    x = (x - ScrollStep < 0) ? 0 : x - ScrollStep;

                    if (x == 0)
                    {
                        BackwardIcon.IsEnabled = false;
                        ToolbarHelper.UpdateBackwardButtonIconColor(BackwardIcon, this.BackwardButtonIconColor, this.BackwardButtonIconDisabledColor);
                    }
                }
                else
                {
                    // Any position of 0 or below is normalised to 0 before scrolling.
                    x = 0;
                }

                ScrollView.ScrollToX(x, false);
            }
            else
            {
                double y = ScrollView.ScrollY;
                if (y > 0)
                {
                    if (ToolbarLayout.GetContentSize().Height - ((this.Height - (BackwardIcon.Height + ForwardIcon.Height))) == y)
                    {
                        ForwardIcon.IsEnabled = true;
                        ToolbarHelper.UpdateForwardButtonIconColor(ForwardIcon, this.ForwardButtonIconColor, this.ForwardButtonIconDisabledColor);
                    }

                    // This is the vertical counterpart: step back 50 with a floor of 0, and
                    // disable the backward arrow at 0.
                    y = (y - ScrollStep < 0) ? 0 : y - ScrollStep;

                    if (y == 0)
                    {
                        BackwardIcon.IsEnabled = false;
                        ToolbarHelper.UpdateBackwardButtonIconColor(BackwardIcon, this.BackwardButtonIconColor, this.BackwardButtonIconDisabledColor);
                    }
                }
                else
                {
                    y = 0;
                }

                ScrollView.ScrollToY(y, false);
            }
        }

        /// <summary>
        /// Occurs when the size of the toolbar is changed.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnToolbarSizeChanged(object? sender, EventArgs e)
        {
            // Every size change re-splits overflow items. The call returns early outside
            // MoreButton mode.
            MoreItemLayoutCalculation();
        }

        /// <summary>
        /// Method is used to handle the more icon and more items calculation.
        /// </summary>
        private void MoreItemLayoutCalculation()
        {
            // This applies only in MoreButton mode on a toolbar without a back icon, and only
            // after the layout exists. Overlay toolbars never move items into MoreItems.
            if (this.OverflowMode != ToolbarItemOverflowMode.MoreButton || this.BackIcon != null || ToolbarLayout == null)
            {
                return;
            }

            // The toolbar's main-axis extent is used: width when horizontal, height when vertical.
            // The 48 passed in is the space reserved for the more button.
            double currentWidth = (this.Orientation == ToolbarOrientation.Horizontal) ? this.Width : this.Height;
            bool hasMoreItems = ToolbarLayout.AddRemoveChildren(currentWidth, NavigationButtonSize, out var visibleItems);
            // When the split changes, MoreItems is replaced, the change is raised, and an open
            // popup is closed so it does not show stale rows. Its content is refreshed for the
            // next tap.
            if (hasMoreItems)
            {
                MoreItems = visibleItems;
                InvokeMoreItemsChanged();

                if (moreItemPopup != null)
                {
                    moreItemPopup.IsOpen = false;
                }

                moreItemLayout?.UpdateMoreItemLayout(this.MoreItems);
            }

            // The list returned through visibleItems is the one stored in MoreItems. The more
            // button is shown while it is non-empty and hidden, with the layout regrown, once it
            // is empty.
            if (visibleItems.Count > 0)
            {
                AddMoreIcon();
            }
            else if (MoreIcon != null && MoreIcon.IsVisible)
            {
                UpdateToolbarLayoutSize(false);
                this.MoreIcon.IsVisible = false;
            }
        }

        /// <summary>
        /// To update when overflow mode property is changed.
        /// </summary>
        private void OnScrollOptionChanged()
        {
            // Nothing is prepared until a scroll view has existed. Otherwise the buttons for the
            // new mode are created ahead of the next measure.
            if (ScrollView == null)
            {
                return;
            }

            if (OverflowMode == ToolbarItemOverflowMode.MoreButton)
            {
                CreateMoreIcon();
                return;
            }

            if (OverflowMode == ToolbarItemOverflowMode.NavigationButtons)
            {
                CreateArrowButtons();
                return;
            }

            ResetScrollView(this.Width, this.Height);
        }

        /// <summary>
        /// To update the layout size.
        /// </summary>
        /// <param name="addSize">A value to add or subtract the more icon height or width.</param>
        private void UpdateToolbarLayoutSize(bool addSize)
        {
            if (ToolbarLayout == null || MoreIcon == null)
            {
                return;
            }

            // The toolbar's DesiredSize is the base. Adding the more button takes its extent off
            // the main axis, and removing it gives that extent back. For example, 400 with a 48
            // wide button becomes 352.
            Size desiredSize = new Size(this.DesiredSize.Width, this.DesiredSize.Height);
            if (this.Orientation == ToolbarOrientation.Horizontal)
            {
                if (addSize)
                {
                    // The button is made visible here before it is measured, so that its
                    // DesiredSize is counted.
                    this.MoreIcon.IsVisible = true;
                    desiredSize.Width -= this.MoreIcon.DesiredSize.Width;
                }
                else
                {
                    desiredSize.Width += this.MoreIcon.DesiredSize.Width;
                }
            }
            else
            {
                if (addSize)
                {
                    this.MoreIcon.IsVisible = true;
                    desiredSize.Height -= this.MoreIcon.DesiredSize.Height;
                }
                else
                {
                    desiredSize.Height += this.MoreIcon.DesiredSize.Height;
                }
            }

            this.ToolbarLayout.UpdateAvailableSize(desiredSize);
            this.ToolbarLayout.Measure(desiredSize.Width, desiredSize.Height);
        }

        /// <summary>
        /// Occurs when toolbar item collection is changed.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The events args that contains processed toolbar item in sender.</param>
        private void OnToolbarItemsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (ToolbarLayout == null)
            {
                return;
            }

            // Identify which collection triggered the change
            bool isLeadingCollection = this.LeadingItems != null && sender == this.LeadingItems;
            bool isCenterCollection = this.CenterItems != null && sender == this.CenterItems;
            bool isTrailingCollection = this.TrailingItems != null && sender == this.TrailingItems;

            // Update layout - this will handle all slot collections and trigger proper layout update
            ToolbarLayout.UpdateCollectionChange(e.Action, e.NewItems, e.OldItems, isLeadingCollection, isCenterCollection, isTrailingCollection);

            // OverflowMode.MoreButton will be handeled in AddRemoveChildren, other mode does not have special case to handle. Therefore directly update the layout.
            if (OverflowMode == ToolbarItemOverflowMode.MoreButton)
            {
                MoreItemLayoutCalculation();
            }
            else
            {
                ToolbarLayout.UpdateLayout();
            }

            // Force layout update.
            this.InvalidateMeasure();
            this.InvalidateDrawable();
        }

        /// <summary>
        /// Arrange the Backicon and other child contents.
        /// </summary>
        /// <param name="bounds">Available size of the content.</param>
        /// <param name="isHorizontal">A value that indicates whether the toolbar is horizontally opened or not.</param>
        private void ArrangeBackIconAndContent(Rect bounds, bool isHorizontal)
        {
            foreach (var childToArrange in this.Children)
            {
                if (childToArrange == null || !((View)childToArrange).IsVisible)
                {
                    continue;
                }

                Rect childArrangeBounds;
                // Only an overlay toolbar can place the back icon at the end. Every other toolbar
                // keeps it at Start.
                OverlayToolbarBackIconPosition position = OverlayToolbarBackIconPosition.Start;
                if (this is SfOverlayToolbar toolbar)
                {
                    position = toolbar.BackIconAlignment;
                }

                if (childToArrange == this.BackIcon)
                {
                    double width;
                    double height;
                    double posX;
                    double posY;
                    if (isHorizontal)
                    {
                        width = BackButtonSize;
                        height = bounds.Height;
                        // Worked example for width 400: a Start back icon takes 0 to 56 and the
                        // content starts at 57 and is 343 wide. At End the icon starts at 344 and
                        // the content starts at 0, also 343 wide.
                        posX = position == OverlayToolbarBackIconPosition.Start ? bounds.X : bounds.Width - width;
                        posY = bounds.Y;
                    }
                    else
                    {
                        width = bounds.Width;
                        height = BackButtonSize;
                        posX = bounds.X;
                        posY = position == OverlayToolbarBackIconPosition.Start ? bounds.Y : bounds.Height - height;
                    }

                    childArrangeBounds = new Rect(posX, posY, width, height);
                }
                else if (childToArrange is SfInteractiveScrollView || childToArrange is SfToolbarLayout)
                {
                    double posX;
                    double posY;
                    double width;
                    double height;

                    var dividerThickness = this.DividedLineStrokeThickness;
                    if (isHorizontal)
                    {
                        // The content is moved past the back icon and divider only when the icon
                        // is at Start. Its width always loses 56 plus the divider thickness.
                        posX = this.BackIcon != null ? position == OverlayToolbarBackIconPosition.Start ? bounds.X + BackButtonSize + dividerThickness : bounds.X : bounds.X;
                        posY = bounds.Y;
                        width = bounds.Width - BackButtonSize - dividerThickness;
                        height = bounds.Height;
                    }
                    else
                    {
                        posX = bounds.X;
                        // This is the vertical counterpart of the offset above, using
                        // BackButtonSize along Y.
                        posY = this.BackIcon != null ? position == OverlayToolbarBackIconPosition.Start ? bounds.Y + BackButtonSize + dividerThickness : bounds.Y : bounds.Y;
                        width = bounds.Width;
                        height = bounds.Height - BackButtonSize - dividerThickness;
                    }

                    childArrangeBounds = new Rect(posX, posY, width, height);
                }
                else
                {
                    childArrangeBounds = bounds;
                }

                childToArrange.Arrange(childArrangeBounds);
            }
        }

        /// <summary>
        /// Update the back icon size.
        /// </summary>
        /// <param name="isHorizontal">A value indicating whether the orientation is horizontal.</param>
        /// <param name="width">The width of the back icon.</param>
        /// <param name="height">The height of the back icon.</param>
        private void UpdateBackIconSize(bool isHorizontal, ref double width ,ref double height)
        {
            if (BackIcon == null)
            {
                return;
            }
            
           // The back icon and its tap gesture are attached only once. The Children check keeps a
           // second measure pass from adding them again.
           if(!this.Children.Contains(this.BackIcon))
            {
                this.Add(this.BackIcon);
                this.BackIcon.Measure(width, height);
                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += OnBackIconTapped;
                BackIcon!.GestureRecognizers.Add(tapGestureRecognizer);
            }

            
           
            // This takes the 56 of the back button from the main axis through the ref arguments,
            // which the caller then uses for measuring.
            if (isHorizontal)
            {
                width -= BackButtonSize;
            }
            else
            {
                height -= BackButtonSize;
            }
        }

        /// <summary>
        /// Occurs when back button is clicked.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The event args.</param>
        private void OnBackIconTapped(object? sender, TappedEventArgs e)
        {
            if (this is SfOverlayToolbar toolbar)
            {
                // Tapping the back icon on an overlay toolbar updates its popup and then hides the
                // overlay.
                toolbar.UpdatePopup(false);
                toolbar.IsVisible = false;
            }
        }

        /// <summary>
        /// Occur when the <c>ForwardButton</c> is tapped.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The tapped event args.</param>
        private void OnForwardButtonTapped(object? sender, TappedEventArgs e)
        {
            OnForwardButtonClicked(string.Empty);
        }

        /// <summary>
        /// Occur when the <c>BackwardButton</c> is tapped.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The tapped event args.</param>
        private void OnBackwardButtonTapped(object? sender, TappedEventArgs e)
        {
             OnBackwardButtonClicked(string.Empty);
        }

        /// <summary>
        /// Initializes the more item popup.
        /// </summary>
        private void InitializeMoreItemPopup()
        {
            if (moreItemPopup == null)
            {
                moreItemPopup = new SfPopup();
                moreItemPopup.ShowHeader = false;
                moreItemPopup.ShowFooter = false;
                moreItemPopup.PopupStyle.PopupBackground = new SolidColorBrush(this.BackgroundColor);
                moreItemPopup.PopupStyle.HasShadow = true;
                moreItemPopup.PopupStyle.CornerRadius = 5;
                moreItemPopup.WidthRequest = 188;
                moreItemPopup.AnimationMode = PopupAnimationMode.None;
                moreItemPopup.ShowOverlayAlways = false;
                // The scroll view and MoreItemsLayout are created only when the popup builds its
                // content. Until then moreItemLayout stays null and the calls that use it are
                // skipped.
                moreItemPopup.ContentTemplate = new DataTemplate(() =>
                {
                    this.MoreItemsScrollView = new SfInteractiveScrollView();
                    this.moreItemLayout = new MoreItemsLayout(this);
                    this.MoreItemsScrollView.Content = moreItemLayout;
                    return this.MoreItemsScrollView;
                });

                // If MoreItems or MoreIcon is null here, the popup object still exists but is not
                // shown or added. The next tap then goes through UpdatePopup.
                if (MoreItems == null)
                {
                    return;
                }

                // Only SfToolbarItem entries count as rows, at 40 each, with the height capped at
                // 300. For example, 5 items give 200 and 10 items give 400, which is capped to
                // 300.
                int contentHeight = MoreItems.OfType<SfToolbarItem>().Count() * MoreItemHeight;
                moreItemPopup.HeightRequest = contentHeight > 300 ? 300 : contentHeight;
                if (MoreIcon == null)
                {
                    return;
                }

                moreItemPopup.ShowRelativeToView(MoreIcon, GetPopupRelativePosition(MoreItemsRelativePosition), GetMoreItemPopupXPosition(), GetMoreItemPopupYPosition());
                // The popup is added as a child only on first creation. Later taps reuse it
                // through UpdatePopup.
                Add(moreItemPopup);
            }
        }

        /// <summary>
        /// Updates the more item popup.
        /// </summary>
        private void UpdatePopup()
        {
            if (MoreItems != null && moreItemPopup != null && MoreIcon != null)
            {
                moreItemPopup.ShowRelativeToView(MoreIcon, GetPopupRelativePosition(MoreItemsRelativePosition), GetMoreItemPopupXPosition(), GetMoreItemPopupYPosition());
                // Uses the same row rule as InitializeMoreItemPopup: 40 per SfToolbarItem, capped
                // at 300.
                int contentHeight = MoreItems.OfType<SfToolbarItem>().Count() * MoreItemHeight;
                moreItemPopup.HeightRequest = contentHeight > 300 ? 300 : contentHeight;
                moreItemPopup.IsOpen = true;
            }
        }

        /// <summary>
        /// Gets the corresponding position of the more item popup.
        /// </summary>
        /// <param name="position">A value specifies the position of the more item popup when more button is tapped.</param>
        /// <returns>Returns the position of the SfPopup corresponding to  toolbar's <see cref="ToolbarRelativePosition"/>.</returns>
        private PopupRelativePosition GetPopupRelativePosition(ToolbarRelativePosition position)
        {
            // Auto opens below a horizontal toolbar and to the right of a vertical one. Any value
            // not listed falls back to AlignBottom.
            return position switch
            {
                ToolbarRelativePosition.Auto => Orientation == ToolbarOrientation.Horizontal ? PopupRelativePosition.AlignBottom : PopupRelativePosition.AlignRight,
                ToolbarRelativePosition.Left => PopupRelativePosition.AlignLeft,
                ToolbarRelativePosition.Right => PopupRelativePosition.AlignRight,
                ToolbarRelativePosition.Top => PopupRelativePosition.AlignTop,
                ToolbarRelativePosition.Bottom => PopupRelativePosition.AlignBottom,
                _ => PopupRelativePosition.AlignBottom,
            };
        }

        /// <summary>
        /// Gets the x position of the more item popup.
        /// </summary>
        /// <returns>Returns the x position to show the more item popup.</returns>
        private double GetMoreItemPopupXPosition()
        {
            if (moreItemPopup != null && MoreIcon != null)
            {
                if (Orientation == ToolbarOrientation.Horizontal)
                {
                    if (MoreItemsRelativePosition == ToolbarRelativePosition.Top || MoreItemsRelativePosition == ToolbarRelativePosition.Bottom || MoreItemsRelativePosition == ToolbarRelativePosition.Auto)
                    {
                        // This offsets the popup left by its width minus the more button width, so
                        // its right edge lines up with the button. With the width request of 188
                        // and a 48 wide button, the offset is -140.
                        return -moreItemPopup.WidthRequest + MoreIcon.Width;
                    }

                    // A horizontal toolbar with Left or Right placement uses no horizontal offset.
                    return 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// Gets the Y position of the more item popup.
        /// </summary>
        /// <returns>Returns the Y position to show the more item popup.</returns>
        private double GetMoreItemPopupYPosition()
        {
            if (moreItemPopup != null && MoreIcon != null)
            {
                if (Orientation == ToolbarOrientation.Vertical)
                {
                    if (MoreItemsRelativePosition == ToolbarRelativePosition.Left || MoreItemsRelativePosition == ToolbarRelativePosition.Right || MoreItemsRelativePosition == ToolbarRelativePosition.Auto)
                    {
                        // For a vertical toolbar the popup is moved up by its height minus the
                        // button height. A 200 high popup next to a 48 high button gets -152.
                        return -moreItemPopup.HeightRequest + MoreIcon.Height;
                    }

                    return 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// To draw divider.
        /// </summary>
        /// <param name="canvas"><see cref="ICanvas"/>.</param>
        /// <param name="shapeBounds"><see cref="Rect"/>.</param>
        private void DrawVerticalButtonSeparator(ICanvas canvas, Rect shapeBounds)
        {
            canvas.FillColor = this.DividedLineStroke;
            float size = (float)this.DividedLineStrokeThickness;
            bool isRtl = (this as IToolbar).IsRTL;

            if (this.BackwardIcon != null && this.BackwardIcon.IsVisible)
            {
                // In left-to-right layout the backward divider sits just after the arrow, at 48
                // for bounds 0 to 400. In right-to-left it is mirrored to 400 - 48 - 1 = 351.
                float drawableX = isRtl ? (float)(shapeBounds.Right - this.BackwardIcon.DesiredSize.Width - size) : (float)(shapeBounds.X + this.BackwardIcon.DesiredSize.Width);
                canvas.FillRectangle(drawableX, (float)shapeBounds.Y, size, (float)shapeBounds.Height);
            }

            if (this.ForwardIcon != null && this.ForwardIcon.IsVisible)
            {
                // The forward divider sits just before the arrow, at 400 - 48 - 1 = 351, or at 48
                // when mirrored for right-to-left.
                float drawableX = isRtl ? (float)(shapeBounds.X + this.ForwardIcon.DesiredSize.Width) : (float)(shapeBounds.Right - this.ForwardIcon.DesiredSize.Width - size);
                canvas.FillRectangle(drawableX, (float)shapeBounds.Y, size, (float)shapeBounds.Height);
            }

            if (this.MoreIcon != null && this.MoreIcon.IsVisible)
            {
                // The more button divider uses the same position as the forward divider, since
                // both sit at the trailing end.
                float drawableX = isRtl ? (float)(shapeBounds.X + this.MoreIcon.DesiredSize.Width) : (float)(shapeBounds.Right - this.MoreIcon.DesiredSize.Width - size);
                canvas.FillRectangle(drawableX, (float)shapeBounds.Y, size, (float)shapeBounds.Height);
            }
        }

        /// <summary>
        /// To draw divider.
        /// </summary>
        /// <param name="canvas"><see cref="ICanvas"/>.</param>
        /// <param name="shapeBounds"><see cref="Rect"/>.</param>
        private void DrawHorizontalButtonSeparator(ICanvas canvas, Rect shapeBounds)
        {
            canvas.FillColor = this.DividedLineStroke;
            float size = (float)this.DividedLineStrokeThickness;

            if (this.BackwardIcon != null && this.BackwardIcon.IsVisible)
            {
                // For a vertical toolbar 300 high with 48 high arrows and thickness 1, the
                // backward divider is at y 48 and the forward one at 300 - 48 - 1 = 251.
                canvas.FillRectangle((float)shapeBounds.X, (float)(shapeBounds.Y + this.BackwardIcon.DesiredSize.Height), (float)(shapeBounds.Width), size);
            }

            if (this.ForwardIcon != null && this.ForwardIcon.IsVisible)
            {
                canvas.FillRectangle((float)shapeBounds.X, (float)(shapeBounds.Bottom - this.ForwardIcon.DesiredSize.Height - size), (float)(shapeBounds.Width), size);
            }

            if (this.MoreIcon != null && this.MoreIcon.IsVisible)
            {
                canvas.FillRectangle((float)shapeBounds.X, (float)(shapeBounds.Bottom - this.MoreIcon.DesiredSize.Height - size), (float)(shapeBounds.Width), size);
            }
        }

        /// <summary>
        /// To handle the RTL support to the toolbar elements.
        /// </summary>
        private void UpdateToolbarLayoutFlowDirection()
        {
            if (ToolbarLayout == null)
            {
                return;
            }

            // Work is done only when the layout's direction differs from the toolbar's, so
            // repeated measures do not keep invalidating.
            if (ToolbarLayout.IsRTL != (this as IToolbar).IsRTL)
            {
                this.ToolbarLayout.InvalidateLayout();
                this.ToolbarLayout.UpdateRTL();
                this.InvalidateMeasure();
                this.InvalidateDrawable();
            }
            
            // The more items are refreshed on every call while the popup content exists, whether
            // or not the direction changed.
            if(moreItemLayout != null)
            {
                moreItemLayout.UpdateMoreItems();
            }
        }

        /// <summary>
        /// To determine whether the scrolling is at its start.
        /// </summary>
        /// <returns>Returns true if it's already at scrolling start; otherwise, false.</returns>
        private bool IsScrollStart()
        {
            double iconWidth = ToolbarHelper.GetIconWidth();

            if (Orientation == ToolbarOrientation.Horizontal)
            {
                double iconsWidth = iconWidth * 2;
                double actualWidth = this.Width - iconsWidth;

                // With ScrollView null, the lifted comparison against null is false, so this
                // reports not at start.
                if (ScrollView?.ScrollX <= 0)
                {
                    return true;
                }
            }
            else
            {
                double iconsHeight = iconWidth * 2;
                double actualHeight = this.Height - iconsHeight;

                if (ScrollView?.ScrollY <= 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// To determine whether the scrolling is at its end.
        /// </summary>
        /// <returns>Returns true if it's already at scrolling end; otherwise, false.</returns>
        private bool IsScrollEnd()
        {
            // When the layout is missing, the content size stays 0 by 0, so maxScroll is 0. Any
            // non-null scroll view then reports the end.
            var size = new Size();

            if (ToolbarLayout != null)
            {
                size = ToolbarLayout.GetContentSize();
            }

            double iconWidth = ToolbarHelper.GetIconWidth();

            if (Orientation == ToolbarOrientation.Horizontal)
            {
                // Arrow extent is estimated as twice the default icon width, because the arrows
                // may not have been measured when this runs.
                double iconsWidth = iconWidth * 2;
                double actualWidth = this.Width - iconsWidth;
                double maxScrollX = Math.Max(0, size.Width - actualWidth);

                // With ScrollView null, the lifted comparison is false, so this reports not at
                // end.
                if (ScrollView?.ScrollX >= maxScrollX)
                {
                    return true;
                }
            }
            else
            {
                double iconsWidth = iconWidth * 2;
                double actualWidth = this.Height - iconsWidth;
                double maxScrollY = Math.Max(0, size.Height - actualWidth);

                if (ScrollView?.ScrollY >= maxScrollY)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
        #endregion
    }
}
