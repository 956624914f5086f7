using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.Core;
using System.Collections.Generic;
using Microsoft.Maui.Dispatching;
using Syncfusion.Maui.Graphics;
using Syncfusion.Maui.ProgressBar.Internals;
using System.Runtime.CompilerServices;
using Syncfusion.Maui.Core.Internals;
using System.ComponentModel;
using Syncfusion.Maui.Core.Graphics;
using MauiMarker = Microsoft.Maui.Controls.Shapes.Path;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Maui.Themes;
using Syncfusion.Maui.Graphics.Internals;

namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// The SfStepProgressBar is a visual component that shows the current step among a collection of steps in a sequence. 
    /// It displays each step in the sequence as a distinct item with a corresponding label, and visually represents the connections between them.
    /// </summary>
    /// <example>
    /// <b>XAML</b>
    /// <code>
    /// <![CDATA[
    /// <sfprogressbar:SfStepProgressBar x:Name="SfStepProgressBar"
    ///                                  ActiveStepIndex="2"
    ///                                  StepSize="50"
    ///                                  StepStrokeWidth="4"
    ///                                  ProgressBarBackground="#FFD2FEC2"
    ///                                  Orientation="Vertical"
    ///                                  LabelPosition="Center"
    ///                                  LabelSpacing="10">
    ///
    ///     <sfprogressbar:SfStepProgressBar.CompletedStepSettings>
    ///         <sfprogressbar:StepSettings ContentFillColor="#FFFBFE"
    ///                                     ContentType="Tick"
    ///                                     Stroke="#205107"
    ///                                     Background="#205107">
    ///             <sfprogressbar:StepSettings.TextStyle>
    ///                 <sfprogressbar:StepTextStyle TextColor="#205107" />
    ///             </sfprogressbar:StepSettings.TextStyle>
    ///         </sfprogressbar:StepSettings>
    ///     </sfprogressbar:SfStepProgressBar.CompletedStepSettings>
    ///     
    ///     <sfprogressbar:SfStepProgressBar.InProgressStepSettings>
    ///         <sfprogressbar:StepSettings ContentFillColor="#FFFFFF"
    ///                                     ContentType="Dot"
    ///                                     Stroke="#6750A4"
    ///                                     Background="#6750A4">
    ///             <sfprogressbar:StepSettings.TextStyle>
    ///                 <sfprogressbar:StepTextStyle TextColor="#1C1B1F" />
    ///             </sfprogressbar:StepSettings.TextStyle>
    ///         </sfprogressbar:StepSettings>
    ///     </sfprogressbar:SfStepProgressBar.InProgressStepSettings>
    ///     
    ///     <sfprogressbar:SfStepProgressBar.NotStartedStepSettings>
    ///         <sfprogressbar:StepSettings ContentFillColor="#F3EDF7"
    ///                                     ContentType="Dot"
    ///                                     Stroke="#F3EDF7"
    ///                                     Background="#F3EDF7">
    ///             <sfprogressbar:StepSettings.TextStyle>
    ///                 <sfprogressbar:StepTextStyle TextColor="#1C1B1F" />
    ///             </sfprogressbar:StepSettings.TextStyle>
    ///         </sfprogressbar:StepSettings>
    ///     </sfprogressbar:SfStepProgressBar.NotStartedStepSettings>
    /// 
    /// </sfprogressbar:SfStepProgressBar>
    /// ]]>
    /// </code>
    /// <b>C#</b>
    /// <code>
    /// <![CDATA[
    /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
    /// {
    ///     ActiveStepIndex = 2,
    ///     StepSize = 50,
    ///     StepStrokeWidth = 4,
    ///     ProgressBarBackground = Color.FromArgb("#FFD2FEC2"),
    ///     Orientation = StepProgressBarOrientation.Vertical,
    ///     LabelPosition = LabelPosition.Center,
    ///     LabelSpacing = 10,
    ///     CompletedStepSettings = new StepSettings()
    ///     {
    ///         ContentFillColor = Color.FromArgb("#FFFBFE"),
    ///         ContentType = StepContentType.Tick,
    ///         Stroke = Color.FromArgb("#205107"),
    ///         Background = Color.FromArgb("#205107"),
    ///         TextStyle = new StepTextStyle()
    ///         {
    ///             TextColor = Color.FromArgb("#205107"),
    ///         },
    ///     },
    ///     InProgressStepSettings = new StepSettings()
    ///     {
    ///         ContentFillColor = Color.FromArgb("#FFFFFF"),
    ///         ContentType = StepContentType.Dot,
    ///         Stroke = Color.FromArgb("#6750A4"),
    ///         Background = Color.FromArgb("#6750A4"),
    ///         TextStyle = new StepTextStyle()
    ///         {
    ///             TextColor = Color.FromArgb("#1C1B1F"),
    ///         },
    ///     },
    ///     NotStartedStepSettings = new StepSettings()
    ///     {
    ///         ContentFillColor = Color.FromArgb("#F3EDF7"),
    ///         ContentType = StepContentType.Dot,
    ///         Stroke = Color.FromArgb("#F3EDF7"),
    ///         Background = Color.FromArgb("#F3EDF7"),
    ///         TextStyle = new StepTextStyle()
    ///         {
    ///             TextColor = Color.FromArgb("#1C1B1F"),
    ///         },
    ///     },
    /// };
    /// ]]>
    /// </code>
    /// </example>
    public class SfStepProgressBar : SfView, IStepProgressBar, IParentThemeElement, IThemeElement
    {
        #region Fields

        #region Public Static Fields

        /// <summary>
        /// Identifies the <see cref="ActiveStepIndex"/> bindable property, which specifies the zero-based index of the actively progressing step in the <see cref="SfStepProgressBar"/>.
        /// </summary>
        public static readonly BindableProperty ActiveStepIndexProperty = BindableProperty.Create(nameof(ActiveStepIndex), typeof(int), typeof(SfStepProgressBar), -1, propertyChanged: OnActiveStepIndexChanged);

        /// <summary>
        /// Identifies the <see cref="ActiveStepProgressValue"/> bindable property, which defines the progress value of an active step in <see cref="SfStepProgressBar"/>.
        /// The Progress value ranges from 0 to 100.
        /// </summary>
        public static readonly BindableProperty ActiveStepProgressValueProperty = BindableProperty.Create(nameof(ActiveStepProgressValue), typeof(double), typeof(SfStepProgressBar), 100.0, propertyChanged: OnActiveProgressValueChanged);

        /// <summary>
        /// Identifies the <see cref="CompletedStepSettings"/> bindable property, which is used to customize the size, 
        /// appearance, and other visual aspects of the step that has been successfully completed within the <see cref="SfStepProgressBar"/>.
        /// </summary>
        public static readonly BindableProperty CompletedStepSettingsProperty = BindableProperty.Create(nameof(CompletedStepSettings), typeof(StepSettings), typeof(SfStepProgressBar), null,
            propertyChanged: OnCompletedStepSettingsChanged, defaultValueCreator: (bindable) => new StepSettings()
            {
                ContentFillColor = Color.FromArgb("#FFFBFE"),
                ContentType = StepContentType.Tick,
                Background = new SolidColorBrush(Color.FromArgb("#205107")),
                Stroke = Color.FromArgb("#205107"),
                TextStyle = new StepTextStyle()
                {
                    TextColor = Color.FromArgb("#205107"),
                },
            });

        /// <summary>
        /// Identifies the <see cref="InProgressStepSettings"/> bindable property, which is used to customize the size, 
        /// appearance, and other visual aspects of the step that has been successfully in progress within the <see cref="SfStepProgressBar"/>.
        /// </summary>
        public static readonly BindableProperty InProgressStepSettingsProperty = BindableProperty.Create(nameof(InProgressStepSettings), typeof(StepSettings), typeof(SfStepProgressBar), null,
            propertyChanged: OnInProgressStepSettingsChanged, defaultValueCreator: (bindable) => new StepSettings()
            {
                ContentFillColor = Color.FromArgb("#FFFFFF"),
                ContentType = StepContentType.None,
                Background = new SolidColorBrush(Color.FromArgb("#6750A4")),
                Stroke = Color.FromArgb("#6750A4"),
                TextStyle = new StepTextStyle()
                {
                    TextColor = Color.FromArgb("#1C1B1F"),
                },
            });

        /// <summary>
        /// Identifies the <see cref="ItemsSource"/> bindable property, which facilitates the assignment of a collection of data for rendering progress steps.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(object), typeof(SfStepProgressBar), null, propertyChanged: OnItemsSourceChanged);

        /// <summary>
        /// Identifies the <see cref="LabelPosition"/> bindable property, which is used to specify the location of the label relative to its corresponding step in the <see cref="SfStepProgressBar"/>.
        /// </summary>
        public static readonly BindableProperty LabelPositionProperty = BindableProperty.Create(nameof(LabelPosition), typeof(LabelPosition), typeof(SfStepProgressBar), null,
            propertyChanged: OnLabelPositionChanged, defaultValueCreator: (bindable) => GetDefaultLabelPosition(bindable));

        /// <summary>
        /// Identifies the <see cref="LabelSpacing"/> bindable property, which defines the distance between a step and its corresponding label within the <see cref="SfStepProgressBar"/>.
        /// </summary>
        public static readonly BindableProperty LabelSpacingProperty = BindableProperty.Create(nameof(LabelSpacing), typeof(double), typeof(SfStepProgressBar), 5.0, propertyChanged: OnLabelSpacingChanged);

        /// <summary>
        /// Identifies the <see cref="NotStartedStepSettings"/> bindable property, which is used to customize the size, 
        /// appearance, and other visual aspects of the step that has not yet begun within the <see cref="SfStepProgressBar"/>.
        /// </summary>
        public static readonly BindableProperty NotStartedStepSettingsProperty = BindableProperty.Create(nameof(NotStartedStepSettings), typeof(StepSettings), typeof(SfStepProgressBar), null,
            propertyChanged: OnNotStartedStepSettingsChanged, defaultValueCreator: (bindable) => new StepSettings()
            {
                ContentFillColor = Color.FromArgb("#F3EDF7"),
                ContentType = StepContentType.Dot,
                Background = new SolidColorBrush(Color.FromArgb("#F3EDF7")),
                Stroke = Color.FromArgb("#F3EDF7"),
                TextStyle = new StepTextStyle()
                {
                    TextColor = Color.FromArgb("#1C1B1F"),
                },
            });

        /// <summary>
        /// Identifies the <see cref="Orientation"/> bindable property, which is used to set the orientation of the <see cref="SfStepProgressBar"/>. 
        /// It determines whether the step progress bar is displayed either in a vertical or horizontal direction.
        /// </summary>
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StepProgressBarOrientation), typeof(SfStepProgressBar), StepProgressBarOrientation.Vertical, propertyChanged: OnOrientationChanged);

        /// <summary>
        /// Identifies the <see cref="ProgressAnimationDuration"/> bindable property, which specifies the duration of the progress animation between steps in the <see cref="SfStepProgressBar"/>.
        /// </summary>
        public static readonly BindableProperty ProgressAnimationDurationProperty = BindableProperty.Create(nameof(ProgressAnimationDuration), typeof(double), typeof(SfStepProgressBar), 1000.0, propertyChanged: OnProgressAnimationDurationChanged);

        /// <summary>
        /// Identifies the <see cref="StepContentSize"/> bindable property, which determines the size of the step's content in the <see cref="SfStepProgressBar"/>.
        /// </summary>
        public static readonly BindableProperty StepContentSizeProperty = BindableProperty.Create(nameof(StepContentSize), typeof(double), typeof(SfStepProgressBar), 16.0, propertyChanged: OnStepContentSizeChanged);

        /// <summary>
        /// Identifies the <see cref="StepProgressBarMapping"/> bindable property, which specifies the mapping information used to map properties of a custom source class to the properties of the <see cref="StepProgressBarItem"/>.
        /// </summary>
        internal static readonly BindableProperty StepProgressBarMappingProperty = BindableProperty.Create(nameof(StepProgressBarMapping), typeof(StepProgressBarItemMapping), typeof(SfStepProgressBar), null);

        /// <summary>
        /// Identifies the <see cref="StepSize"/> bindable property, which defines the diameter of the step items in the <see cref="SfStepProgressBar"/>.
        /// </summary>
        public static readonly BindableProperty StepSizeProperty = BindableProperty.Create(nameof(StepSize), typeof(double), typeof(SfStepProgressBar), 32.0, propertyChanged: OnStepSizeChanged);

        /// <summary>
        /// Identifies the <see cref="ProgressBarBackground"/> bindable property, which specifies the background color of the connector line between steps in the <see cref="SfStepProgressBar"/>.
        /// </summary>
        public static readonly BindableProperty ProgressBarBackgroundProperty = BindableProperty.Create(nameof(ProgressBarBackground), typeof(Brush), typeof(SfStepProgressBar), null, propertyChanged: OnProgressBarBackgroundChanged,
            defaultValueCreator: (bindable) => new SolidColorBrush(Color.FromArgb("#CAC4D0")));

        /// <summary>
        /// Identifies the <see cref="StepStrokeWidth"/> bindable property, which specifies the stroke width of the step items in the <see cref="SfStepProgressBar"/>.
        /// </summary>
        public static readonly BindableProperty StepStrokeWidthProperty = BindableProperty.Create(nameof(StepStrokeWidth), typeof(int), typeof(SfStepProgressBar), null, propertyChanged: OnStrokeWidthChanged, defaultValueCreator: (bindable) => 1);

        /// <summary>
        /// Identifies the <see cref="ShowToolTip"/> bindable property, which defines whether the tooltip for each does or does not appear.
        /// </summary>
        public static readonly BindableProperty ShowToolTipProperty = BindableProperty.Create(nameof(ShowToolTip), typeof(bool), typeof(SfStepProgressBar), false, propertyChanged: OnShowToolTipChanged);

        /// <summary>
        /// Identifies the <see cref="ToolTipSettings"/> bindable property, which customizes the DisplayMode, Background, Stroke, DataTemplate and other visual aspects of the <see cref="StepProgressBarToolTipSettings"/>.
        /// </summary>
        public static readonly BindableProperty ToolTipSettingsProperty = BindableProperty.Create(nameof(ToolTipSettings), typeof(StepProgressBarToolTipSettings), typeof(SfStepProgressBar), null, propertyChanged: OnToolTipSettingsChanged, defaultValueCreator: (bindable) => new StepProgressBarToolTipSettings());

        /// <summary>
        ///  Identifies the <see cref="ToolTipTemplate"/> bindable property, which specifies a DataTemplate to display custom view as ToolTip.
        /// Binding Context of this DataTemplate is <see cref="StepProgressBarItem"/>.
        /// </summary>
        public static readonly BindableProperty ToolTipTemplateProperty = BindableProperty.Create(nameof(ToolTipTemplate), typeof(DataTemplate), typeof(SfStepProgressBar), null);

        /// <summary>
        /// Identifies the <see cref="StepTemplate"/> bindable property, which specifies a DataTemplate to display custom view in the step marker view within the SfStepProgressBar, such as a list of custom images.
        /// The BindingContext of this DataTemplate is the <see cref="StepProgressBarItem"/>, allowing for easy data binding.
        /// </summary>
        public static readonly BindableProperty StepTemplateProperty = BindableProperty.Create(nameof(StepTemplate), typeof(DataTemplate), typeof(SfStepProgressBar), null);

        /// <summary>
        /// Identifies the <see cref="PrimaryTextTemplate"/> bindable property, which specifies a DataTemplate to display custom view primary text text area.
        /// Binding Context of this DataTemplate is <see cref="StepProgressBarItem"/>.
        /// </summary>
        public static readonly BindableProperty PrimaryTextTemplateProperty = BindableProperty.Create(nameof(PrimaryTextTemplate), typeof(DataTemplate), typeof(SfStepProgressBar), null);

        /// <summary>
        /// Identifies the <see cref="SecondaryTextTemplate"/> bindable property, which specifies a DataTemplate to display custom view in the secondary text area.
        /// Binding Context of this DataTemplate is <see cref="StepProgressBarItem"/>.
        /// </summary>
        public static readonly BindableProperty SecondaryTextTemplateProperty = BindableProperty.Create(nameof(SecondaryTextTemplate), typeof(DataTemplate), typeof(SfStepProgressBar), null);
        #endregion

        #region Private Fields

        private List<StepProgressBarItem> stepProgressBarItems = new List<StepProgressBarItem>();
        private List<StepView> stepViews = new List<StepView>();
        private bool isAnimationStarted = false;
        private int oldActiveStepIndex = -1;
        private Size semanticsSize = Size.Zero;
        private const int markerPadding = 8;
        private const double toolTipSpacing = 40;
        private Size maximumPrimaryTextAreaSize;
        private Size maximumSecondaryTextAreaSize;
        private List<SemanticsNode>? semanticsNodes;
        private ToolTipView? toolTipView;
        private AbsoluteLayout? toolTipLayout;
        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a step item has be tapped in a <see cref="SfStepProgressBar"/>.
        /// </summary>
        public event EventHandler<StepTappedEventArgs>? StepTapped;

        /// <summary>
        /// Occurs when a step status has be changed in a <see cref="SfStepProgressBar"/>.
        /// </summary>
        public event EventHandler<StepStatusChangedEventArgs>? StepStatusChanged;
        #endregion

        #region Properties

        internal Dictionary<string, StepItemPropertyInfo>? PropertyInfoCache { get; set; }

        /// <summary>
        /// Gets or sets a value that customizes the size, appearance, and other visual aspects of the step that has been successfully completed within the <see cref="SfStepProgressBar"/>.
        /// </summary>
        /// <value> This property takes <see cref="StepSettings"/>.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar">
        ///     <progressbars:SfStepProgressBar.CompletedStepSettings>
        ///         <progressbars:StepSettings ContentFillColor="#FFFBFE"
        ///                                    ContentType="Tick"
        ///                                    Stroke="#205107"
        ///                                    Background="#205107">
        ///             <progressbars:StepSettings.TextStyle>
        ///                 <progressbars:StepTextStyle TextColor="#205107" />
        ///             </progressbars:StepSettings.TextStyle>
        ///         </progressbars:StepSettings>
        ///     </progressbars:SfStepProgressBar.CompletedStepSettings>
        /// </progressbars:SfStepProgressBar>
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     CompletedStepSettings = new StepSettings()
        ///     {
        ///         ContentFillColor = Color.FromArgb("#FFFBFE"),
        ///         ContentType = StepContentType.Tick,
        ///         Stroke = Color.FromArgb("#205107"),
        ///         Background = Color.FromArgb("#205107"),
        ///         TextStyle = new StepTextStyle()
        ///         {
        ///             TextColor = Color.FromArgb("#205107"),
        ///         },
        ///     },
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public StepSettings? CompletedStepSettings
        {

            get { return (StepSettings)GetValue(CompletedStepSettingsProperty); }
            set { SetValue(CompletedStepSettingsProperty, value); }

        }

        /// <summary>
        /// Gets or sets a value that customizes the size, appearance, and other visual aspects 
        /// of the step that has been successfully in progress within the <see cref="SfStepProgressBar"/>.
        /// </summary>
        /// <value>This property takes <see cref="StepSettings" />.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar">
        ///     <progressbars:SfStepProgressBar.InProgressStepSettings>
        ///         <progressbars:StepSettings ContentFillColor="#FFFFFF"
        ///                                            ContentType="Dot"
        ///                                            Stroke="#6750A4"
        ///                                            Background="#6750A4">
        ///             <progressbars:StepSettings.TextStyle>
        ///                 <progressbars:StepTextStyle TextColor="#1C1B1F" />
        ///             </progressbars:StepSettings.TextStyle>
        ///         </progressbars:StepSettings>
        ///     </progressbars:SfStepProgressBar.InProgressStepSettings>
        /// </progressbars:SfStepProgressBar>
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     InProgressStepSettings = new StepSettings()
        ///     {
        ///         ContentFillColor = Color.FromArgb("#FFFFFF"),
        ///         ContentType = StepContentType.Dot,
        ///         Stroke = Color.FromArgb("#6750A4"),
        ///         Background = Color.FromArgb("#6750A4"),
        ///         TextStyle = new StepTextStyle()
        ///         {
        ///             TextColor = Color.FromArgb("#1C1B1F"),
        ///         },
        ///     },
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public StepSettings? InProgressStepSettings
        {
            get { return (StepSettings)GetValue(InProgressStepSettingsProperty); }
            set { SetValue(InProgressStepSettingsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that customizes the size, appearance, and other visual aspects of the step that has not yet begun within the <see cref="SfStepProgressBar"/>.
        /// </summary>
        /// <value>This property takes <see cref="StepSettings" />.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar">
        ///     <progressbars:SfStepProgressBar.NotStartedStepSettings>
        ///         <progressbars:StepSettings ContentFillColor="#F3EDF7"
        ///                                            ContentType="Dot"
        ///                                            Stroke="#F3EDF7"
        ///                                            Background="#F3EDF7">
        ///             <progressbars:StepSettings.TextStyle>
        ///                 <progressbars:StepTextStyle TextColor="#1C1B1F" />
        ///             </progressbars:StepSettings.TextStyle>
        ///         </progressbars:StepSettings>
        ///     </progressbars:SfStepProgressBar.NotStartedStepSettings>
        /// </progressbars:SfStepProgressBar>
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     NotStartedStepSettings = new StepSettings()
        ///     {
        ///         ContentFillColor = Color.FromArgb("#F3EDF7"),
        ///         ContentType = StepContentType.Dot,
        ///         Stroke = Color.FromArgb("#F3EDF7"),
        ///         Background = Color.FromArgb("#F3EDF7"),
        ///         TextStyle = new StepTextStyle()
        ///         {
        ///             TextColor = Color.FromArgb("#1C1B1F"),
        ///         },
        ///     },
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public StepSettings? NotStartedStepSettings
        {
            get { return (StepSettings)GetValue(NotStartedStepSettingsProperty); }
            set { SetValue(NotStartedStepSettingsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the orientation of the <see cref="SfStepProgressBar"/>. 
        /// It determines whether the step progress bar is displayed either in a vertical or horizontal direction.
        /// </summary>
        /// <value> This property takes <see cref="StepProgressBarOrientation"/>. The default value is  <see cref="StepProgressBarOrientation.Vertical"/>.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar"
        ///                                 Orientation="Vertical" />
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     Orientation = StepProgressBarOrientation.Vertical,
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public StepProgressBarOrientation Orientation
        {
            get { return (StepProgressBarOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the duration of the progress animation between steps in the <see cref="SfStepProgressBar"/>.
        /// </summary>
        /// <value> This property takes <see cref="double"/> value. The default value is 1000.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar"
        ///                                 ProgressAnimationDuration="1000" />
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     ProgressAnimationDuration = 1000,
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public double ProgressAnimationDuration
        {
            get { return (double)GetValue(ProgressAnimationDurationProperty); }
            set { SetValue(ProgressAnimationDurationProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating the location of the label relative to its corresponding step in the <see cref="SfStepProgressBar"/>..
        /// </summary>
        /// <value> This property takes <see cref="LabelPosition"/> value. The default value is <see cref="LabelPosition.Bottom"/> for horizontal orientation and <see cref="LabelPosition.End"/> for vertical orientation.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar"
        ///                                 LabelPosition="Top" />
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     LabelPosition = LabelPosition.Top,
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public LabelPosition LabelPosition
        {
            get { return (LabelPosition)GetValue(LabelPositionProperty); }
            set { SetValue(LabelPositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that defines the distance between a step and its corresponding label within the <see cref="SfStepProgressBar"/>.
        /// </summary>
        /// <value> This property takes <see cref="double"/> value. The default value is 5.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar"
        ///                                 LabelSpacing="5" />
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     LabelSpacing = 5,
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public double LabelSpacing
        {
            get { return (double)GetValue(LabelSpacingProperty); }
            set { SetValue(LabelSpacingProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that facilitates the assignment of a collection of data for rendering progress steps.
        /// </summary>
        /// <value> This property takes the value that implements the IEnumerable. The default value is null.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar"
        ///                                 ItemsSource="{Binding StepItems}">
        ///                               
        /// </progressbars:SfStepProgressBar>
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     ItemsSource = StepItems,
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public object? ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        internal StepProgressBarItemMapping? StepProgressBarMapping => (StepProgressBarItemMapping)GetValue(StepProgressBarMappingProperty);

        /// <summary>
        /// Gets or sets a value that specifies the zero-based index of the actively progressing step in the <see cref="SfStepProgressBar"/>.
        /// </summary>
        /// <value> This property takes <see cref="int"/> value. The default value is -1.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar"
        ///                                 ActiveStepIndex="2" />
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     ActiveStepIndex = 2,
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public int ActiveStepIndex
        {
            get { return (int)GetValue(ActiveStepIndexProperty); }
            set { SetValue(ActiveStepIndexProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that defines the progress value of an active step in <see cref="SfStepProgressBar"/>.
        /// The Progress value ranges from 0 to 100.
        /// </summary>
        /// <value> This property takes <see cref="double"/> value. The default value is 100.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar"
        ///                                 ActiveStepIndex="2"
        ///                                 ActiveStepProgressValue="40" />
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     ActiveStepIndex = 2,
        ///     ActiveStepProgressValue = 40,
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public double ActiveStepProgressValue
        {
            get { return (double)GetValue(ActiveStepProgressValueProperty); }
            set { SetValue(ActiveStepProgressValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value representing the size of the step's content in the <see cref="SfStepProgressBar"/>.
        /// </summary>
        /// <value> This property takes <see cref="double"/> value. The default value is 16.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar"
        ///                                 StepContentSize="16" />
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     StepContentSize = 16,
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public double StepContentSize
        {
            get { return (double)GetValue(StepContentSizeProperty); }
            set { SetValue(StepContentSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that defines the diameter of the step items in the <see cref="SfStepProgressBar"/>.
        /// </summary>
        /// <value> This property takes <see cref="double"/> value. The default value is 32.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar"
        ///                                 StepSize="32" />
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     StepSize = 32,
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public double StepSize
        {
            get { return (double)GetValue(StepSizeProperty); }
            set { SetValue(StepSizeProperty, value); }
        }

        /// <summary>
        ///  Gets or sets a value that specifies the stroke width of the step items in the <see cref="SfStepProgressBar"/>.
        /// </summary>
        /// <value> This property takes <see cref="int"/> value. The default value is 1.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar"
        ///                                 StepStrokeWidth="1" />
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     StepStrokeWidth = 1,
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public int StepStrokeWidth
        {
            get { return (int)GetValue(StepStrokeWidthProperty); }
            set { SetValue(StepStrokeWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that specifies the background color of the connector line between steps in the <see cref="SfStepProgressBar"/>.
        /// </summary>
        /// <value> This property takes <see cref="Brush"/> value. The default value is #CAC4D0.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar"
        ///                             ProgressBarBackground="#CCC9D8E7" />
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     ProgressBarBackground = Color.FromArgb("#CCC9D8E7"),
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public Brush? ProgressBarBackground
        {
            get { return (Brush)GetValue(ProgressBarBackgroundProperty); }
            set { SetValue(ProgressBarBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tooltip for each does or does not appear.
        /// </summary>
        /// <value> This property takes <see cref="bool"/> value. The default value is false.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar"
        ///                                       ShowToolTip="True">
        /// 
        ///     <progressbars:SfStepProgressBar.ItemsSource>
        ///         <x:Array Type="{x:Type progressbars:StepProgressBarItem}">
        ///             <progressbars:StepProgressBarItem PrimaryText="Bakery"
        ///                     SecondaryText="House based"
        ///                     Status="InProgress"
        ///                     ToolTipText="Bakery" />
        ///             <progressbars:StepProgressBarItem PrimaryText="Cooking"
        ///                     SecondaryText="Flavorful"
        ///                     Status="NotStarted"
        ///                     ToolTipText="Cooking" />
        ///             <progressbars:StepProgressBarItem PrimaryText="Plating"
        ///                     SecondaryText="Artistic"
        ///                     Status="NotStarted"
        ///                     ToolTipText="Plating" />
        ///         </x:Array>
        ///     </progressbars:SfStepProgressBar.ItemsSource>
        /// </progressbars:SfStepProgressBar>
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        /// 
        ///     ItemsSource = new ObservableCollection<StepProgressBarItem>
        ///     {
        ///         new StepProgressBarItem
        ///         {
        ///             PrimaryText = "Bakery",
        ///             SecondaryText = "House based",
        ///             Status = StepStatus.InProgress,
        ///             ToolTipText = "Bakery",
        ///         },
        ///         new StepProgressBarItem
        ///         {
        ///             PrimaryText = "Cooking",
        ///             SecondaryText = "Flavorful",
        ///             Status = StepStatus.NotStarted,
        ///             ToolTipText = "Cooking",
        ///         },
        ///         new StepProgressBarItem
        ///         {
        ///             PrimaryText = "Plating",
        ///             SecondaryText = "Artistic",
        ///             Status = StepStatus.NotStarted,
        ///             ToolTipText = "Plating",
        ///         },
        ///     },
        ///     ShowToolTip = true,
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public bool ShowToolTip
        {
            get { return (bool)GetValue(ShowToolTipProperty); }
            set { SetValue(ShowToolTipProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that customizes the DisplayMode, BackgroundColor, StrokeColor, ContentTemplate and other visual aspects of the <see cref="StepProgressBarToolTipSettings"/>.
        /// </summary>
        /// <value> This property takes <see cref="StepProgressBarToolTipSettings" /></value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="sfStepProgressBar"
        ///                         ShowToolTip="True">
        /// 
        ///     <progressbars:SfStepProgressBar.ToolTipSettings>
        ///         <progressbars:StepProgressBarToolTipSettings BackgroundColor="#CAC4D0">
        ///             <progressbars:StepProgressBarToolTipSettings.TextStyle>
        ///                 <progressbars:StepTextStyle TextColor="#1C1B1F"/>
        ///             </progressbars:StepProgressBarToolTipSettings.TextStyle>
        ///         </progressbars:StepProgressBarToolTipSettings>
        ///     </progressbars:SfStepProgressBar.ToolTipSettings>
        /// 
        /// </progressbars:SfStepProgressBar>
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        ///  SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     ShowToolTip = true,
        ///     ToolTipSettings = new StepProgressBarToolTipSettings()
        ///     {
        ///         BackgroundColor = Color.FromArgb("#CAC4D0"),
        ///         TextStyle = new StepTextStyle()
        ///         {
        ///             TextColor = Color.FromArgb("#1C1B1F"),
        ///         },
        ///     },
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public StepProgressBarToolTipSettings ToolTipSettings
        {
            get { return (StepProgressBarToolTipSettings)GetValue(ToolTipSettingsProperty); }
            set { SetValue(ToolTipSettingsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that specifies a DataTemplate to display custom view in the ToolTip within the SfStepProgressBar.
        /// The BindingContext of this DataTemplate is the <see cref="StepProgressBarItem"/>, allowing for easy data binding.
        /// </summary>
        /// <value> This property takes <see cref="DataTemplate"/> value. The default value is null.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="SfStepProgressBar"
        ///                                 ShowToolTip="True">
        ///                                 
        ///     <progressbars:SfStepProgressBar.ToolTipTemplate>
        ///         <DataTemplate x:DataType="progressbars:StepProgressBarItem">
        ///             <Border 
        ///                 Background="#CAC4D0"
        ///                 StrokeThickness="0"
        ///                 HeightRequest="40"
        ///                 WidthRequest="80">
        ///                 <Label 
        ///                     Text="{Binding ToolTipText}"
        ///                     MinimumWidthRequest="20"
        ///                     VerticalTextAlignment="Center"
        ///                     Margin="0"
        ///                     LineBreakMode="WordWrap"
        ///                     FontSize="12"
        ///                     TextColor="#1C1B1F"
        ///                     HorizontalTextAlignment="Center"/>
        ///             </Border>
        ///         </DataTemplate>
        ///     </progressbars:SfStepProgressBar.ToolTipTemplate>
        /// </progressbars:SfStepProgressBar>
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar() { ShowToolTip = true };
        /// DataTemplate toolTipCustomView = new DataTemplate(() =>
        /// {
        ///     var view = new Border()
        ///     {
        ///         Background = Color.FromArgb("#CAC4D0"),
        ///         Stroke = Colors.Transparent,
        ///         StrokeThickness = 0,
        ///         HeightRequest = 40,
        ///         WidthRequest = 80,
        ///         Content = new Label
        ///         {
        ///             Text = "ToolTip",
        ///             FontSize = 12,
        ///             TextColor = Color.FromArgb("#1C1B1F"),
        ///             LineBreakMode = LineBreakMode.WordWrap,
        ///             HorizontalTextAlignment = TextAlignment.Center,
        ///             VerticalTextAlignment = TextAlignment.Center,
        ///             MinimumWidthRequest = 20,
        ///             Margin = new Thickness(0)
        ///         }
        ///     };
        /// 
        ///     return view;
        /// });
        /// 
        /// stepProgressBar.ToolTipTemplate = toolTipCustomView;
        /// ]]>
        /// </code>
        /// </example>
        public DataTemplate? ToolTipTemplate
        {
            get { return (DataTemplate)GetValue(ToolTipTemplateProperty); }
            set { SetValue(ToolTipTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that specifies a DataTemplate to display custom view in the step marker view within the SfStepProgressBar, such as a list of custom images.
        /// The BindingContext of this DataTemplate is the <see cref="StepProgressBarItem"/>, allowing for easy data binding.
        /// </summary>
        /// <value> This property takes <see cref="DataTemplate"/> value. The default value is null.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="SfStepProgressBar"
        ///                                 StepSize="40"
        ///                                 StepContentSize="32">
        ///     
        ///     <progressbars:SfStepProgressBar.ItemsSource>
        ///         <x:Array Type="{x:Type progressbars:StepProgressBarItem}">
        ///             <progressbars:StepProgressBarItem PrimaryText="Bakery"
        ///                                               SecondaryText="House based"
        ///                                               Status="InProgress"
        ///                                               ImageSource="Bakery1.jpeg" />
        ///             <progressbars:StepProgressBarItem PrimaryText="Cooking"
        ///                                               SecondaryText="Flavorful"
        ///                                               Status="NotStarted"
        ///                                               ImageSource="Cooking1.jpg" />
        ///             <progressbars:StepProgressBarItem PrimaryText="Plating"
        ///                                               SecondaryText="Artistic"
        ///                                               Status="NotStarted"
        ///                                               ImageSource="Plating1.jpg" />
        ///         </x:Array>
        ///     </progressbars:SfStepProgressBar.ItemsSource>
        ///     <progressbars:SfStepProgressBar.StepTemplate>
        ///         <DataTemplate x:DataType="progressbars:StepProgressBarItem">
        ///             <Border StrokeShape="RoundRectangle 20,20,20,20">
        ///                 <Image Source="{Binding ImageSource}" 
        ///                        Aspect="Fill" />
        ///             </Border>
        ///         </DataTemplate>
        ///     </progressbars:SfStepProgressBar.StepTemplate>
        ///     <progressbars:SfStepProgressBar.CompletedStepSettings>
        ///         <progressbars:StepSettings Background="Transparent"
        ///                                    ContentFillColor="Transparent"
        ///                                    Stroke="Transparent"
        ///                                    ContentType="None">
        ///             <progressbars:StepSettings.StepCustomView>
        ///                 <DataTemplate>
        ///                     <Border StrokeShape="RoundRectangle 20,20,20,20">
        ///                         <Image Source="{Binding BindingContext.ImageSource, Source={RelativeSource AncestorLevel=2, AncestorType={x:Type progressbars:SfStepProgressBar}}}" 
        ///                                Aspect="Fill" />
        ///                     </Border>
        ///                 </DataTemplate>
        ///             </progressbars:StepSettings.StepCustomView>
        ///             <progressbars:StepSettings.TextStyle>
        ///                 <progressbars:StepTextStyle FontSize="14"
        ///                                             TextColor="Black"
        ///                                             FontFamily="OpenSansRegular" />
        ///             </progressbars:StepSettings.TextStyle>
        ///         </progressbars:StepSettings>
        ///     </progressbars:SfStepProgressBar.CompletedStepSettings>
        /// </progressbars:SfStepProgressBar>
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///     StepSize = 40,
        ///     StepContentSize = 32,
        ///     ItemsSource = new ObservableCollection<StepProgressBarItem>
        ///     {
        ///         new StepProgressBarItem
        ///         {
        ///             PrimaryText = "Bakery",
        ///             SecondaryText = "House based",
        ///             Status = StepStatus.InProgress,
        ///             ImageSource = "Bakery1.jpeg",
        ///         },
        ///         new StepProgressBarItem
        ///         {
        ///             PrimaryText = "Cooking",
        ///             SecondaryText = "Flavorful",
        ///             Status = StepStatus.NotStarted,
        ///             ImageSource = "Cooking1.jpg",
        ///         },
        ///         new StepProgressBarItem
        ///         {
        ///             PrimaryText = "Plating",
        ///             SecondaryText = "Artistic",
        ///             Status = StepStatus.NotStarted,
        ///             ImageSource = "Plating1.jpg",
        ///         },
        ///     },
        ///     StepTemplate = new DataTemplate(() =>
        ///     {
        ///         var border = new Border()
        ///         {
        ///             StrokeShape = new RoundRectangle()
        ///             {
        ///                 CornerRadius = new CornerRadius(20, 20, 20, 20),
        ///             },
        /// 
        ///         };
        ///         border.SetBinding(Border.StrokeShapeProperty, new Binding() { Path = nameof(CompletedStepSettings.ContentCornerRadius), Source = CompletedStepSettings });
        /// 
        ///         var image = new Image() { Aspect = Aspect.Fill };
        ///         image.SetBinding(Image.SourceProperty, "ImageSource");
        /// 
        ///         border.Content = image;
        ///         return border;
        ///     }),
        ///     CompletedStepSettings = new StepSettings()
        ///     {
        ///         Background = Colors.Transparent,
        ///         Stroke = Colors.Transparent,
        ///         ContentFillColor = Colors.Transparent,
        ///         ContentType = StepContentType.None,
        ///         StepCustomView = new DataTemplate(() =>
        ///         {
        ///             var border = new Border()
        ///             {
        ///                 StrokeShape = new RoundRectangle()
        ///                 {
        ///                     CornerRadius = new CornerRadius(20, 20, 20, 20)
        ///                 },
        /// 
        ///             };
        ///             border.SetBinding(Border.StrokeShapeProperty, new Binding() { Path = nameof(CompletedStepSettings.ContentCornerRadius), Source = CompletedStepSettings });
        ///             var image = new Image() { Aspect = Aspect.Fill };
        ///             image.SetBinding(Image.SourceProperty, "BindingContext.ImageSource", source: RelativeBindingSource.FindAncestorBindingContext);
        ///             border.Content = image;
        ///             return border;
        ///         }),
        ///         TextStyle = new StepTextStyle()
        ///         {
        ///             FontSize = 14,
        ///             TextColor = Colors.Black,
        ///             FontFamily = "OpenSansRegular",
        ///         }
        ///     }
        /// 
        /// };
        /// ]]>
        /// </code>
        /// </example>
        public DataTemplate? StepTemplate
        {
            get { return (DataTemplate)GetValue(StepTemplateProperty); }
            set { SetValue(StepTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that specifies a DataTemplate to display custom view in the primary text area within the SfStepProgressBar.
        /// The BindingContext of this DataTemplate is the <see cref="StepProgressBarItem"/>, allowing for easy data binding.
        /// </summary>
        /// <value> This property takes <see cref="DataTemplate"/> value. The default value is null.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="SfStepProgressBar">
        ///     <progressbars:SfStepProgressBar.PrimaryTextTemplate>
        ///         <DataTemplate x:DataType="progressbars:StepProgressBarItem">
        ///             <Label Text="{Binding PrimaryText}" HeightRequest="30" WidthRequest="90" ToolTipProperties.Text="Custom Label" />
        ///         </DataTemplate>
        ///     </progressbars:SfStepProgressBar.PrimaryTextTemplate>
        /// </progressbars:SfStepProgressBar>
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///    PrimaryTextTemplate = new DataTemplate(() =>
        ///    {
        ///        var label = new Label
        ///        {
        ///            HeightRequest = 30,
        ///            WidthRequest = 90,
        ///            ToolTipProperties.SetText(this, "Custom Label"),
        ///        };
        ///        label.SetBinding(Label.TextProperty, "PrimaryText");
        ///        return label;
        ///    })
        ///}
        /// ]]>
        /// </code>
        /// </example>
        public DataTemplate? PrimaryTextTemplate
        {
            get { return (DataTemplate)GetValue(PrimaryTextTemplateProperty); }
            set { SetValue(PrimaryTextTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that specifies a DataTemplate to display custom view in the secondary text area within the SfStepProgressBar.
        /// The BindingContext of this DataTemplate is the <see cref="StepProgressBarItem"/>, allowing for easy data binding.
        /// </summary>
        /// <value> This property takes <see cref="DataTemplate"/> value. The default value is null.</value>
        /// <example>
        /// <b>XAML</b>
        /// <code>
        /// <![CDATA[
        /// <progressbars:SfStepProgressBar x:Name="SfStepProgressBar">
        ///     <progressbars:SfStepProgressBar.SecondaryTextTemplate>
        ///         <DataTemplate x:DataType="progressbars:StepProgressBarItem">
        ///             <Label Text="{Binding SecondaryText}" HeightRequest="20" WidthRequest="70" ToolTipProperties.Text="Custom Label" />
        ///         </DataTemplate>
        ///     </progressbars:SfStepProgressBar.SecondaryTextTemplate>
        /// </progressbars:SfStepProgressBar>
        /// ]]>
        /// </code>
        /// <b>C#</b>
        /// <code>
        /// <![CDATA[
        /// SfStepProgressBar stepProgressBar = new SfStepProgressBar()
        /// {
        ///    SecondaryTextTemplate = new DataTemplate(() =>
        ///    {
        ///        var label = new Label
        ///        {
        ///            HeightRequest = 20,
        ///            WidthRequest = 70,
        ///            ToolTipProperties.SetText(this, "Custom Label"),
        ///        };
        ///        label.SetBinding(Label.TextProperty, "SecondaryText");
        ///        return label;
        ///    })
        ///}
        /// ]]>
        /// </code>
        /// </example>
        public DataTemplate? SecondaryTextTemplate
        {
            get { return (DataTemplate)GetValue(SecondaryTextTemplateProperty); }
            set { SetValue(SecondaryTextTemplateProperty, value); }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SfStepProgressBar" /> class.
        /// </summary>
        public SfStepProgressBar()
        {
            // The license is checked and theme resources are loaded before the settings are used.
            LicenseHelper.ValidateLicense(this);
            ThemeElement.InitializeThemeResources(this, "SfStepProgressBarTheme");
            DrawingOrder = DrawingOrder.AboveContent;
            // The default settings are created by defaultValueCreator and are not passed through
            // property-changed callbacks, so their parent and events are wired here.
            CompletedStepSettings!.Parent = this;
            InProgressStepSettings!.Parent = this;
            NotStartedStepSettings!.Parent = this;
            ToolTipSettings!.Parent = this;
            WireEvents();
        }
        #endregion

        #region Event Handling Methods

        #region Property Changed Methods

        static void OnProgressAnimationDurationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar steProgressBar)
            {
                return;
            }

            foreach (StepView step in steProgressBar.stepViews)
            {
                step.UpdateAnimationDuration();
            }
        }

        static void OnLabelPositionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar stepProgressBar)
            {
                return;
            }

            if (!stepProgressBar.IsLoaded)
            {
                return;
            }

            // This guard matches the comment inside it: the layout is only affected when exactly
            // one of the text areas has a value.
            if ((stepProgressBar.maximumPrimaryTextAreaSize.IsZero && stepProgressBar.maximumSecondaryTextAreaSize.IsZero) || (!stepProgressBar.maximumPrimaryTextAreaSize.IsZero && !stepProgressBar.maximumSecondaryTextAreaSize.IsZero))
            {
                // The label position only affects the layout when exactly one of the text areas has a value.
                return;
            }

            stepProgressBar.InvalidateMeasure();
            stepProgressBar.HideToolTip();
            foreach (StepView step in stepProgressBar.stepViews)
            {
                step.UpdateLabelPosition();
                step.UpdateProgressBarWidth();
                step.UpdateStepViewLayout();
                step.UpdateStepView();
            }
        }

        static void OnLabelSpacingChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar stepProgressBar)
            {
                return;
            }

            // Return if not loaded  
            if (!stepProgressBar.IsLoaded)
            {
                return;
            }

            stepProgressBar.HideToolTip();
            stepProgressBar.InvalidateMeasure();
        }

        static void OnOrientationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar stepProgressBar)
            {
                return;
            }

            // Return if not loaded  
            if (!stepProgressBar.IsLoaded)
            {
                return;
            }

            stepProgressBar.InvalidateMeasure();
            stepProgressBar.HideToolTip();

            foreach (StepView step in stepProgressBar.stepViews)
            {
                step.UpdateProgressBarOrientation();
                step.UpdateLabelPosition();
                step.UpdateProgressBarWidth();
            }
        }

        static void OnNotStartedStepSettingsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar stepProgressBar)
            {
                return;
            }

            // The old settings are detached before the new ones are attached. Without this, edits
            // to a replaced settings object would still redraw this control.
            if (oldValue is StepSettings oldStepSettings)
            {
                oldStepSettings.BindingContext = null;
                oldStepSettings.StepProgressBarPropertyChanged -= stepProgressBar.OnNotStartedPropertyChanged;
                if (oldStepSettings.TextStyle != null)
                {
                    oldStepSettings.TextStyle.PropertyChanged -= stepProgressBar.OnNotStartedTextStylePropertyChanged;
                    // Parent is cleared only when the old settings have a text style.
                    oldStepSettings.Parent = null;
                }
            }

            if (newValue is StepSettings stepSettings)
            {
                stepSettings.Parent = stepProgressBar;
                SetInheritedBindingContext(stepSettings, stepProgressBar.BindingContext);
                stepSettings.StepProgressBarPropertyChanged += stepProgressBar.OnNotStartedPropertyChanged;
                if (stepSettings.TextStyle != null)
                {
                    stepSettings.TextStyle.PropertyChanged += stepProgressBar.OnNotStartedTextStylePropertyChanged;
                }
            }

            // Return if not loaded  
            if (!stepProgressBar.IsLoaded)
            {
                return;
            }

            stepProgressBar.UpdateStepSettings(StepStatus.NotStarted);
        }

        static void OnInProgressStepSettingsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar stepProgressBar)
            {
                return;
            }

            if (oldValue is StepSettings oldStepSettings)
            {
                oldStepSettings.BindingContext = null;
                oldStepSettings.StepProgressBarPropertyChanged -= stepProgressBar.OnInProgressPropertyChanged;
                if (oldStepSettings.TextStyle != null)
                {
                    oldStepSettings.TextStyle.PropertyChanged -= stepProgressBar.OnInProgressTextStylePropertyChanged;
                    oldStepSettings.Parent = null;
                }
            }

            if (newValue is StepSettings stepSettings)
            {
                stepSettings.Parent = stepProgressBar;
                SetInheritedBindingContext(stepSettings, stepProgressBar.BindingContext);
                stepSettings.StepProgressBarPropertyChanged += stepProgressBar.OnInProgressPropertyChanged;
                if (stepSettings.TextStyle != null)
                {
                    stepSettings.TextStyle.PropertyChanged += stepProgressBar.OnInProgressTextStylePropertyChanged;
                }
            }

            // Return if not loaded  
            if (!stepProgressBar.IsLoaded)
            {
                return;
            }

            stepProgressBar.UpdateStepSettings(StepStatus.InProgress);
        }

        static void OnCompletedStepSettingsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar stepProgressBar)
            {
                return;
            }

            if (oldValue is StepSettings oldStepSettings)
            {
                oldStepSettings.BindingContext = null;
                oldStepSettings.StepProgressBarPropertyChanged -= stepProgressBar.OnCompletedPropertyChanged;
                if (oldStepSettings.TextStyle != null)
                {
                    oldStepSettings.TextStyle.PropertyChanged -= stepProgressBar.OnCompletedTextStylePropertyChanged;
                    oldStepSettings.Parent = null;
                }
            }

            if (newValue is StepSettings stepSettings)
            {
                stepSettings.Parent = stepProgressBar;
                SetInheritedBindingContext(stepSettings, stepProgressBar.BindingContext);
                stepSettings.StepProgressBarPropertyChanged += stepProgressBar.OnCompletedPropertyChanged;
                if (stepSettings.TextStyle != null)
                {
                    stepSettings.TextStyle.PropertyChanged += stepProgressBar.OnCompletedTextStylePropertyChanged;
                }
            }

            // Return if not loaded  
            if (!stepProgressBar.IsLoaded)
            {
                return;
            }

            stepProgressBar.UpdateStepSettings(StepStatus.Completed);
        }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar stepProgressBar)
            {
                return;
            }

            // Per-item change subscriptions are made only for ObservableCollection of
            // StepProgressBarItem. Other sources are not observed here.
            if (oldValue is ObservableCollection<StepProgressBarItem> stepProgressBarOldItems)
            {
                foreach (var item in stepProgressBarOldItems)
                {
                    item.BindingContext = null;
                    item.StepProgressBarPropertyChanged -= stepProgressBar.OnStepProgressBarItemPropertyChanged;
                }
            }

            if (newValue is ObservableCollection<StepProgressBarItem> stepProgressBarNewItems)
            {
                foreach (var item in stepProgressBarNewItems)
                {
                    SetInheritedBindingContext(item, stepProgressBar.BindingContext);
                    item.StepProgressBarPropertyChanged += stepProgressBar.OnStepProgressBarItemPropertyChanged;
                }
            }

            // Return if not loaded  
            if (newValue is not ObservableCollection<StepProgressBarItem> items || !stepProgressBar.IsLoaded)
            {
                return;
            }

            stepProgressBar.ResetStepProgressBarItem(items);
        }

        private void OnStepProgressBarItemPropertyChanged(object? sender, StepProgressBarPropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StepProgressBarItem.ImageSource))
            {
                foreach (StepView stepView in Children)
                {
                    stepView.UpdateImageSource();
                    stepView.UpdateStepViewLayout();
                    stepView.UpdateStepView();
                }
            }
            else if (e.PropertyName == nameof(StepProgressBarItem.PrimaryText))
            {
                foreach (StepView stepView in Children)
                {
                    stepView.UpdatePrimaryText();
                    stepView.UpdateStepViewLayout();
                    stepView.UpdateProgressBarWidth();
                }
                UpdateTextAreaSizeInStepView();
            }
            else if (e.PropertyName == nameof(StepProgressBarItem.PrimaryFormattedText))
            {
                foreach (StepView stepView in Children)
                {
                    stepView.UpdatePrimaryFormattedText();
                    stepView.UpdateStepViewLayout();
                    stepView.UpdateProgressBarWidth();
                }
                UpdateTextAreaSizeInStepView();
            }
            else if (e.PropertyName == nameof(StepProgressBarItem.SecondaryText))
            {
                foreach (StepView stepView in Children)
                {
                    stepView.UpdateSecondaryText();
                    stepView.UpdateStepViewLayout();
                    stepView.UpdateProgressBarWidth();
                }
                UpdateTextAreaSizeInStepView();
            }
            else if (e.PropertyName == nameof(StepProgressBarItem.SecondaryFormattedText))
            {
                foreach (StepView stepView in Children)
                {
                    stepView.UpdateSecondaryFormattedText();
                    stepView.UpdateStepViewLayout();
                    stepView.UpdateProgressBarWidth();
                }
                UpdateTextAreaSizeInStepView();
            }
        }

        private void UpdateTextAreaSizeInStepView()
        {
            var primaryArea = maximumPrimaryTextAreaSize;
            var secondaryArea = maximumSecondaryTextAreaSize;

            // The maximum text sizes are recomputed, and the new sizes are pushed to every step
            // only when they actually changed. A remeasure is always requested.
            UpdateTextAreaSize();

            if (primaryArea != maximumPrimaryTextAreaSize || secondaryArea != maximumSecondaryTextAreaSize)
            {
                foreach (StepView stepView in Children)
                {
                    stepView.UpdateStepViewTextAreaSize(maximumPrimaryTextAreaSize, maximumSecondaryTextAreaSize);
                }
            }

            InvalidateMeasure();
        }

        private void ResetStepProgressBarItem(ObservableCollection<StepProgressBarItem>? items = null)
        {
            if (stepProgressBarItems != null)
            {
                // Step views are emptied from last to first, and then all lists and children are
                // dropped. The null assignment marks the collection as unbuilt until AddChildren
                // regenerates it.
                for (int i = stepProgressBarItems.Count - 1; i >= 0; i--)
                {
                    stepViews[i].RemoveStepViewChildren();
                }
                stepViews.Clear();
                stepProgressBarItems.Clear();
                stepProgressBarItems = null!;
                Children.Clear();
            }

            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                SetInheritedBindingContext(item, BindingContext);
                item.StepProgressBarPropertyChanged += OnStepProgressBarItemPropertyChanged;
            }

            AddChildren();
            // The animation is queued after the new children are added, so it runs against the
            // rebuilt step views.
            Dispatcher.Dispatch(AnimateProgress);
        }

        static void OnStepContentSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar stepProgressBar)
            {
                return;
            }

            // Return if not loaded  
            if (!stepProgressBar.IsLoaded)
            {
                return;
            }

            foreach (StepView stepView in stepProgressBar.stepViews)
            {
                // Image-based steps need a layout pass for the new size, and every marker is
                // redrawn.
                if (stepView.StepProgressBarItem.ImageSource != null)
                {
                    stepView.UpdateStepViewLayout();
                }
                stepView.UpdateStepView();
            }
        }

        static void OnActiveStepIndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar stepProgressBar || !stepProgressBar.IsLoaded || stepProgressBar.stepProgressBarItems == null)
            {
                return;
            }

            // Clamps the old index to the last step, so a backward move from an out-of-range index
            // starts at a real step.
            var oldIndex = (int)oldValue >= stepProgressBar.stepViews.Count ? stepProgressBar.stepViews.Count - 1 : (int)oldValue;
            // oldActiveStepIndex stays -1 for forward moves. It holds the old index only when the
            // new index is lower, which makes AnimateProgress run backward.
            stepProgressBar.oldActiveStepIndex = -1;
            if ((int)newValue < oldIndex)
            {
                stepProgressBar.oldActiveStepIndex = oldIndex;
            }

            // The animation is dispatched rather than run inline, so it runs after the current
            // property-change pass has finished.
            stepProgressBar.Dispatcher.Dispatch(stepProgressBar.AnimateProgress);
        }

        static void OnActiveProgressValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar stepProgressBar || !stepProgressBar.IsLoaded)
            {
                return;
            }
            // Index 0 has no incoming connector, so only later active steps update the connector
            // just before them.
            if (stepProgressBar.ActiveStepIndex > 0)
            {
                var validIndex = stepProgressBar.GetValidActiveStepIndex();
                // The active value is applied to the connector leading into the active step, which
                // sits at the valid index minus one.
                if (validIndex > 0)
                {
                    stepProgressBar.stepViews[validIndex - 1].UpdateProgressValue(stepProgressBar.GetActiveStepProgressValue());
                }
            }
        }

        static void OnStepSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar stepProgressBar)
            {
                return;
            }

            // Return if not loaded  
            if (!stepProgressBar.IsLoaded)
            {
                return;
            }

            stepProgressBar.HideToolTip();
            stepProgressBar.InvalidateMeasure();
        }

        static void OnProgressBarBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar stepProgressBar)
            {
                return;
            }

            // Return if not loaded  
            if (!stepProgressBar.IsLoaded)
            {
                return;
            }

            foreach (StepView stepView in stepProgressBar.stepViews)
            {
                stepView.UpdateProgressBarBackground();
            }
        }

        static void OnStrokeWidthChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfStepProgressBar stepProgressBar)
            {
                return;
            }

            // Return if not loaded  
            if (!stepProgressBar.IsLoaded)
            {
                return;
            }

            foreach (StepView stepView in stepProgressBar.stepViews)
            {
                if (stepView.StepProgressBarItem.ImageSource != null)
                {
                    stepView.UpdateStepViewLayout();
                }
                stepView.UpdateStepView();
            }
        }

        static void OnShowToolTipChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var stepProgressBar = (SfStepProgressBar)bindable;
            if (stepProgressBar == null || !stepProgressBar.IsLoaded)
            {
                return;
            }

            stepProgressBar.UpdateToolTipView();
        }

        static void OnToolTipSettingsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var stepProgressBar = (SfStepProgressBar)bindable;
            if (stepProgressBar == null)
                return;

            if (oldValue is StepProgressBarToolTipSettings oldToolTipSettings)
            {
                oldToolTipSettings.BindingContext = null;
                oldToolTipSettings.PropertyChanged -= stepProgressBar.OnToolTipSettingsPropertyChanged;
                if (oldToolTipSettings.TextStyle != null)
                {
                    oldToolTipSettings.TextStyle.PropertyChanged -= stepProgressBar.OnToolTipTextStylePropertyChanged;
                }
                oldToolTipSettings.Parent = null;
            }

            if (newValue is StepProgressBarToolTipSettings newToolTipSettings)
            {
                newToolTipSettings.Parent = stepProgressBar;
                SetInheritedBindingContext(newToolTipSettings, stepProgressBar.BindingContext);
                newToolTipSettings.PropertyChanged += stepProgressBar.OnToolTipSettingsPropertyChanged;
                if (newToolTipSettings.TextStyle != null)
                    newToolTipSettings.TextStyle.PropertyChanged += stepProgressBar.OnToolTipTextStylePropertyChanged;
            }

            // Return if not loaded  
            if (newValue == null || !stepProgressBar.IsLoaded)
            {
                return;
            }

            // Tooltip settings only relayout an existing tooltip and do not create one.
            stepProgressBar.toolTipView?.InvalidateToolTipLayout();
        }

        void OnToolTipTextStylePropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            HideToolTip();
            toolTipView?.InvalidateToolTipLayout();
        }

        void OnNotStartedPropertyChanged(object? sender, StepProgressBarPropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StepSettings.TextStyle))
            {
                if (e.OldValue is StepTextStyle oldTextStyle)
                {
                    oldTextStyle.BindingContext = null;
                    oldTextStyle.PropertyChanged -= OnNotStartedTextStylePropertyChanged;
                }
                SetInheritedBindingContext(NotStartedStepSettings!.TextStyle!, BindingContext);
                if (NotStartedStepSettings.TextStyle is not null)
                    NotStartedStepSettings.TextStyle.PropertyChanged += OnNotStartedTextStylePropertyChanged;
                UpdateStepSettings(StepStatus.NotStarted);
            }
            else
            {
                // A change to the not-started ProgressColor is ignored because no connector uses
                // that color.
                if (e.PropertyName == nameof(StepSettings.ProgressColor))
                {
                    return;
                }

                // With a StepTemplate set, the template draws the marker, so settings changes do
                // not redraw it.
                if (StepTemplate is null)
                {
                    InvalidateStepView(StepStatus.NotStarted);
                }
            }
        }

        void OnInProgressPropertyChanged(object? sender, StepProgressBarPropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StepSettings.TextStyle))
            {
                if (e.OldValue is StepTextStyle oldTextStyle)
                {
                    oldTextStyle.BindingContext = null;
                    oldTextStyle.PropertyChanged -= OnInProgressTextStylePropertyChanged;
                }
                SetInheritedBindingContext(InProgressStepSettings!.TextStyle!, BindingContext);
                if (InProgressStepSettings.TextStyle is not null)
                    InProgressStepSettings.TextStyle.PropertyChanged += OnInProgressTextStylePropertyChanged;
                UpdateStepSettings(StepStatus.InProgress);
            }
            else if (e.PropertyName == nameof(StepSettings.ProgressColor))
            {
                UpdateProgressColor(StepStatus.InProgress);
            }
            else if (StepTemplate is null)
            {
                InvalidateStepView(StepStatus.InProgress);
            }
        }

        void OnCompletedPropertyChanged(object? sender, StepProgressBarPropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StepSettings.TextStyle))
            {
                if (e.OldValue is StepTextStyle oldTextStyle)
                {
                    oldTextStyle.BindingContext = null;
                    oldTextStyle.PropertyChanged -= OnCompletedTextStylePropertyChanged;
                }
                SetInheritedBindingContext(CompletedStepSettings!.TextStyle!, BindingContext);
                if (CompletedStepSettings.TextStyle is not null)
                    CompletedStepSettings.TextStyle.PropertyChanged += OnCompletedTextStylePropertyChanged;
                UpdateStepSettings(StepStatus.Completed);
            }
            else if (e.PropertyName == nameof(StepSettings.ProgressColor))
            {
                UpdateProgressColor(StepStatus.Completed);
            }
            else if (StepTemplate is null)
            {
                InvalidateStepView(StepStatus.Completed);
            }
        }

        void OnNotStartedTextStylePropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Text style changes are skipped only when both text templates are set, since the
            // templates then render all labels.
            if (PrimaryTextTemplate != null && SecondaryTextTemplate != null)
            {
                return;
            }

            UpdateStepSettings(StepStatus.NotStarted);
        }

        void OnInProgressTextStylePropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (PrimaryTextTemplate != null && SecondaryTextTemplate != null)
            {
                return;
            }

            UpdateStepSettings(StepStatus.InProgress);
        }

        void OnCompletedTextStylePropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (PrimaryTextTemplate != null && SecondaryTextTemplate != null)
            {
                return;
            }

            UpdateStepSettings(StepStatus.Completed);
        }
        #endregion

        #region Update Step Progress Bar View Methods

        void UpdateStepSettings(StepStatus status)
        {
            // Return if collection is null
            if (stepProgressBarItems == null)
            {
                return;
            }

            UpdateTextAreaSize();
            InvalidateMeasure();
            foreach (StepView stepView in stepViews)
            {
                if (stepView.StepProgressBarItem.Status == status)
                {
                    stepView.UpdateProgressBarWidth();
                }
            }
            InvalidateStepView(status);
        }

        void InvalidateStepView(StepStatus status)
        {
            // Return if collection is null or count is zero
            if (stepProgressBarItems == null || stepProgressBarItems.Count == 0)
            {
                return;
            }

            foreach (var child in Children)
            {
                if (child is StepView)
                {
                    // A child's position among the step views gives the index of its item. Every
                    // view gets the latest text sizes, and only views with the matching status are
                    // redrawn.
                    var currentIndex = stepViews.IndexOf((StepView)child);
                    stepViews[currentIndex].UpdateStepViewTextAreaSize(maximumPrimaryTextAreaSize, maximumSecondaryTextAreaSize);
                    var item = stepProgressBarItems[currentIndex];
                    if (item.Status == status)
                    {
                        stepViews[currentIndex].UpdateStepView();
                        stepViews[currentIndex].UpdateTextStyle(status);
                    }
                }
            }

            HideToolTip();
        }

        #endregion

        #endregion

        private static LabelPosition GetDefaultLabelPosition(BindableObject bindable)
        {
            if (bindable is SfStepProgressBar stepProgressBar && stepProgressBar.Orientation == StepProgressBarOrientation.Horizontal)
            {
                return LabelPosition.Bottom;
            }
            else
            {
                return LabelPosition.End;
            }
        }

        private void UpdateProgressColor(StepStatus status)
        {
            if (stepProgressBarItems != null)
            {
                foreach (StepView stepView in stepViews)
                {
                    var currentIndex = stepViews.IndexOf(stepView);
                    var item = stepProgressBarItems[currentIndex];
                    if (item.Status == status)
                    {
                        // The first step has no incoming connector, so there is nothing to
                        // recolor.
                        if (currentIndex - 1 < 0)
                        {
                            continue;
                        }
                        stepViews[currentIndex - 1].UpdateProgressColor(status);
                    }
                }
            }
        }

        private static bool IsRTL(View view)
        {
            if (view == null)
            {
                return false;
            }

            return (((IVisualElementController)view).EffectiveFlowDirection & EffectiveFlowDirection.RightToLeft) == EffectiveFlowDirection.RightToLeft;
        }

        /// <summary>
        /// This method is used calculate the size of the content of control
        /// </summary>
        /// <param name="widthConstraint">Specifies the available width for measurement.</param>
        /// <param name="heightConstraint">Specifies the available height for measurement.</param>
        /// <returns>Returns the desired size for the 'SfStepProgressBar'.</returns>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            // Add child elements when the stack panel is empty but the item source is not null.
            if (Children.Count == 0 && ItemsSource != null)
            {
                AddChildren();
            }
            // The three flags split the layout into cases: both text areas present, exactly one
            // present, or neither present.
            bool isPrimaryTextHaveValue = !maximumPrimaryTextAreaSize.IsZero && !maximumSecondaryTextAreaSize.IsZero;
            bool isPrimaryTextHaveEitherOne = (!maximumPrimaryTextAreaSize.IsZero || !maximumSecondaryTextAreaSize.IsZero) && (maximumPrimaryTextAreaSize.IsZero || maximumSecondaryTextAreaSize.IsZero);
            bool isPrimaryTextHaveZero = maximumPrimaryTextAreaSize.IsZero && maximumSecondaryTextAreaSize.IsZero;
            bool isOrientationVertical = Orientation == StepProgressBarOrientation.Vertical;
            double desiredWidth = 0, desiredHeight = 0;

            foreach (var child in Children)
            {
                if (child is StepView stepView && stepProgressBarItems != null)
                {
                    var currentIndex = stepViews.IndexOf(stepView);
                    var item = stepProgressBarItems[currentIndex];

                    // A track size of zero or less falls back to 50.
                    item.ProgressTrackSize = item.ProgressTrackSize > 0 ? item.ProgressTrackSize : 50;

                    var settings = StepProgressBarHelper.GetStepSettings(item.Status, this);
                    var primaryTextSize = StepProgressBarHelper.GetPrimaryTextSize(item, settings.TextStyle!);
                    var secondaryTextSize = StepProgressBarHelper.GetSecondaryTextSize(item, settings.TextStyle!);
                    var padding = markerPadding;
                    var maximumTextWidth = Math.Max(primaryTextSize.Width, secondaryTextSize.Width);
                    var contentWidth = StepProgressBarHelper.GetActualStepSize(StepSize) + padding;

                    Rect stepRect;
                    if (isPrimaryTextHaveValue)
                    {
                        var maximumTextHeight = Math.Max(primaryTextSize.Height, secondaryTextSize.Height);
                        var isContentWidthMoreThanText = contentWidth > maximumTextWidth;
                        stepRect = GetStepRect(0, 0, isOrientationVertical, maximumTextWidth, maximumTextHeight, contentWidth, isContentWidthMoreThanText, currentIndex, item.ProgressTrackSize);
                        child.Measure(stepRect.Width, stepRect.Height);
                    }
                    else
                    {
                        var primaryTextArea = maximumPrimaryTextAreaSize.IsZero ? secondaryTextSize : primaryTextSize;
                        var secondaryTextArea = maximumPrimaryTextAreaSize.IsZero ? maximumSecondaryTextAreaSize : maximumPrimaryTextAreaSize;
                        var isContentWidthMoreThanText = contentWidth > primaryTextArea.Width;
                        stepRect = GetStepRectForSingleText(0, 0, primaryTextArea, secondaryTextArea, isOrientationVertical, contentWidth, isContentWidthMoreThanText, currentIndex, item.ProgressTrackSize);
                        child.Measure(stepRect.Width, stepRect.Height);
                    }

                    if (isOrientationVertical)
                    {
                        // Vertically, extra tooltip room is added above the first step only when
                        // that step has tooltip text.
                        desiredHeight += (currentIndex == 0 && ShowToolTip && item.ToolTipText != null ? toolTipSpacing : 0) + stepRect.Height;
                        desiredWidth = Math.Max(desiredWidth, stepRect.Width);
                    }
                    else
                    {
                        // Horizontally, each step after the first overlaps the previous one by
                        // half of the difference between the text width and the marker width, so
                        // centered labels share space. There is no overlap when labels sit at
                        // Start or End or when there is no text. Example: text 80 and content 40
                        // give a 20 overlap.
                        desiredWidth += stepRect.Width - (currentIndex == 0 ? 0 : ((isPrimaryTextHaveEitherOne && (LabelPosition == LabelPosition.Start || LabelPosition == LabelPosition.End)) || isPrimaryTextHaveZero) ? 0 : (maximumTextWidth - contentWidth) / 2);
                        // Room for the tooltip is added to the height when any item has tooltip
                        // text.
                        desiredHeight = Math.Max(desiredHeight, stepRect.Height + (ShowToolTip && stepProgressBarItems.Any(item => item.ToolTipText != null) ? toolTipSpacing : 0));
                    }
                }
                //This custom check will work if the custom SfAbsoluteLayout is added to Children.
                else if (child is AbsoluteLayout)
                {
                    child.Measure(widthConstraint, heightConstraint);
                }
            }
            return new Size(desiredWidth, desiredHeight);
        }

        /// <summary>
        /// This method arranges the content of control.
        /// </summary>
        /// <param name="bounds">Specifies the bounds to arrange the content to.</param>
        protected override Size ArrangeContent(Rect bounds)
        {
            double left = bounds.Left;
            double top = bounds.Top;
            var isOrientationVertical = Orientation == StepProgressBarOrientation.Vertical;
            bool isPrimaryTextHaveValue = !maximumPrimaryTextAreaSize.IsZero && !maximumSecondaryTextAreaSize.IsZero;

            for (int i = 0; i < Children.Count; i++)
            {
                var child = Children[i];
                if (child is StepView stepView && stepProgressBarItems != null)
                {
                    var currentIndex = stepViews.IndexOf(stepView);
                    var item = stepProgressBarItems[currentIndex];
                    item.ProgressTrackSize = item.ProgressTrackSize > 0 ? item.ProgressTrackSize : 50;

                    var settings = StepProgressBarHelper.GetStepSettings(item.Status, this);
                    var primaryTextSize = StepProgressBarHelper.GetPrimaryTextSize(item, settings.TextStyle!);
                    var secondaryTextSize = StepProgressBarHelper.GetSecondaryTextSize(item, settings.TextStyle!);
                    var padding = markerPadding;
                    var contentWidth = StepProgressBarHelper.GetActualStepSize(StepSize) + padding;

                    if (isPrimaryTextHaveValue)
                    {
                        var maximumTextWidth = Math.Max(primaryTextSize.Width, secondaryTextSize.Width);
                        var maximumTextHeight = Math.Max(primaryTextSize.Height, secondaryTextSize.Height);
                        var isContentWidthMoreThanText = contentWidth > maximumTextWidth;
                        // The arrange step applies the same half-difference overlap as the measure
                        // step, so arranged positions match the measured width.
                        left = currentIndex == 0 || isContentWidthMoreThanText || isOrientationVertical ? left : left - ((maximumTextWidth - contentWidth) / 2);
                        var stepRect = GetStepRect(left, top, isOrientationVertical, maximumTextWidth, maximumTextHeight, contentWidth, isContentWidthMoreThanText, currentIndex, item.ProgressTrackSize);

                        // Step views are pushed down by the tooltip spacing, using the same
                        // condition as the measure step.
                        var y = stepRect.Y + (isOrientationVertical ? (ShowToolTip && stepProgressBarItems[0].ToolTipText != null ? toolTipSpacing : 0) : (ShowToolTip && stepProgressBarItems.Any(item => item.ToolTipText != null) ? toolTipSpacing : 0));
                        child.Arrange(new Rect(stepRect.X, y, stepRect.Width, stepRect.Height));
                        left = isOrientationVertical ? left : left + stepRect.Width;
                        top = isOrientationVertical ? top + stepRect.Height : top;
                    }
                    else
                    {
                        var isContentWidthMoreThanText = maximumPrimaryTextAreaSize.IsZero ? (contentWidth > secondaryTextSize.Width) : (contentWidth > primaryTextSize.Width);
                        var primaryTextArea = maximumPrimaryTextAreaSize.IsZero ? secondaryTextSize : primaryTextSize;
                        var secondaryTextArea = maximumPrimaryTextAreaSize.IsZero ? maximumSecondaryTextAreaSize : maximumPrimaryTextAreaSize;

                        left = currentIndex == 0 || ((!isOrientationVertical && (LabelPosition == LabelPosition.Start || LabelPosition == LabelPosition.End)) || isContentWidthMoreThanText || isOrientationVertical) ? left : left - ((primaryTextArea.Width - contentWidth) / 2);
                        var stepRect = GetStepRectForSingleText(left, top, primaryTextArea, secondaryTextArea, isOrientationVertical, contentWidth, isContentWidthMoreThanText, currentIndex, item.ProgressTrackSize);

                        var y = stepRect.Y + (isOrientationVertical ? (ShowToolTip && stepProgressBarItems[0].ToolTipText != null ? toolTipSpacing : 0) : (ShowToolTip && stepProgressBarItems.Any(item => item.ToolTipText != null) ? toolTipSpacing : 0));
                        child.Arrange(new Rect(stepRect.X, y, stepRect.Width, stepRect.Height));
                        left = isOrientationVertical ? left : left + stepRect.Width;
                        top = isOrientationVertical ? top + stepRect.Height : top;
                    }
                }
                //This custom check will work if the custom SfAbsoluteLayout is added to Children.
                else if (child is AbsoluteLayout)
                {
                    child.Arrange(bounds);
                }
            }

            if (!isAnimationStarted)
            {
                //The animation is started after the progress bar is arranged.
                Dispatcher.Dispatch(() => { AnimateProgress(); });
            }

            return bounds.Size;
        }

        protected override List<SemanticsNode> GetSemanticsNodesCore(double width, double height)
        {
            var newSize = new Size(width, height);
            // The cached nodes are reused only when the size is unchanged and no items have been
            // built.
            if (semanticsNodes != null && semanticsSize == newSize && stepProgressBarItems == null)
            {
                return semanticsNodes;
            }

            semanticsNodes = new();
            semanticsSize = newSize;

            double left = 0, top = 0;
            bool isPrimaryTextHaveValue = !maximumPrimaryTextAreaSize.IsZero && !maximumSecondaryTextAreaSize.IsZero;
            bool isOrientationVertical = Orientation == StepProgressBarOrientation.Vertical;
            double x = 0, y = 0;
            int padding = markerPadding;
            double contentWidth = StepProgressBarHelper.GetActualStepSize(StepSize) + padding;

            for (int childIndex = 0; childIndex < Children.Count; childIndex++)
            {
                if (Children[childIndex] is not StepView stepView)
                    continue;

                var currentIndex = stepViews.IndexOf(stepView);
                string stepIndex = string.Empty;
                string? primaryText = null, secondaryText = null;
                string stepStatus = string.Empty;
                StepProgressBarItem? item = null;

                if (stepProgressBarItems != null)
                {
                    item = stepProgressBarItems[currentIndex];
                    var settings = StepProgressBarHelper.GetStepSettings(item.Status, this);
                    var primaryTextSize = StepProgressBarHelper.GetPrimaryTextSize(item, settings.TextStyle!);
                    var secondaryTextSize = StepProgressBarHelper.GetSecondaryTextSize(item, settings.TextStyle!);
                    if (isPrimaryTextHaveValue)
                    {
                        var maximumTextWidth = Math.Max(primaryTextSize.Width, secondaryTextSize.Width);
                        var maximumTextHeight = Math.Max(primaryTextSize.Height, secondaryTextSize.Height);
                        var isContentWidthMoreThanText = contentWidth > maximumTextWidth;
                        left = currentIndex == 0 || isContentWidthMoreThanText || isOrientationVertical ? left : left - ((maximumTextWidth - contentWidth) / 2);
                        var stepRect = GetStepRect(left, top, isOrientationVertical, maximumTextWidth, maximumTextHeight, contentWidth, isContentWidthMoreThanText, currentIndex, item.ProgressTrackSize);
                        x = StepProgressBarHelper.GetMarkerXPosition(left, stepRect, contentWidth, settings, maximumPrimaryTextAreaSize, maximumSecondaryTextAreaSize, this, ((StepView)Children[childIndex]).StepProgressBarItem);

                        var extraY = stepRect.Y + (isOrientationVertical ? (ShowToolTip && stepProgressBarItems[0].ToolTipText != null ? toolTipSpacing : 0) : (ShowToolTip && stepProgressBarItems.Any(item => item.ToolTipText != null) ? toolTipSpacing : 0));
                        y = StepProgressBarHelper.GetMarkerYPosition(top, stepRect, contentWidth, settings, maximumPrimaryTextAreaSize, maximumSecondaryTextAreaSize, this, ((StepView)Children[childIndex]).StepProgressBarItem) + extraY;
                        left = isOrientationVertical ? left : left + stepRect.Width;
                        top = isOrientationVertical ? top + stepRect.Height : top;
                    }
                    else
                    {
                        var isContentWidthMoreThanText = maximumPrimaryTextAreaSize.IsZero ? (contentWidth > secondaryTextSize.Width) : (contentWidth > primaryTextSize.Width);
                        var primaryTextArea = maximumPrimaryTextAreaSize.IsZero ? secondaryTextSize : primaryTextSize;
                        var secondaryTextArea = maximumPrimaryTextAreaSize.IsZero ? maximumSecondaryTextAreaSize : maximumPrimaryTextAreaSize;

                        left = currentIndex == 0 || ((!isOrientationVertical && (LabelPosition == LabelPosition.Start || LabelPosition == LabelPosition.End)) || isContentWidthMoreThanText || isOrientationVertical) ? left : left - ((primaryTextArea.Width - contentWidth) / 2);
                        var stepRect = GetStepRectForSingleText(left, top, primaryTextArea, secondaryTextArea, isOrientationVertical, contentWidth, isContentWidthMoreThanText, currentIndex, item.ProgressTrackSize);
                        x = StepProgressBarHelper.GetMarkerXPosition(left, stepRect, contentWidth, settings, maximumPrimaryTextAreaSize, maximumSecondaryTextAreaSize, this, ((StepView)Children[childIndex]).StepProgressBarItem);

                        var extraY = stepRect.Y + (isOrientationVertical ? (ShowToolTip && stepProgressBarItems[0].ToolTipText != null ? toolTipSpacing : 0) : (ShowToolTip && stepProgressBarItems.Any(item => item.ToolTipText != null) ? toolTipSpacing : 0));
                        y = StepProgressBarHelper.GetMarkerYPosition(top, stepRect, contentWidth, settings, maximumPrimaryTextAreaSize, maximumSecondaryTextAreaSize, this, ((StepView)Children[childIndex]).StepProgressBarItem) + extraY;
                        left = isOrientationVertical ? left : left + stepRect.Width;
                        top = isOrientationVertical ? top + stepRect.Height : top;
                    }
                }

                // Each accessibility label combines a 1-based step number, the texts and the
                // status, for example "Step 1, Bakery, House based, InProgress".
                stepIndex = $"Step {currentIndex + 1}";
                if (item != null)
                {
                    primaryText = GetPrimaryText(item);
                    secondaryText = GetSecondaryText(item);
                    stepStatus = item.Status.ToString();
                }
                var node = new SemanticsNode { Text = $"{stepIndex}, {primaryText}, {secondaryText}, {stepStatus}", Bounds = new Rect(x, y, contentWidth, contentWidth), Id = childIndex, };
                semanticsNodes.Add(node);
            }
            return semanticsNodes;
        }
        #region Interface Implementation

        ResourceDictionary IParentThemeElement.GetThemeDictionary()
        {
            return new SfStepProgressBarTheme();
        }

        void IThemeElement.OnControlThemeChanged(string oldValue, string newValue)
        {

        }

        void IThemeElement.OnCommonThemeChanged(string oldValue, string newValue)
        {

        }

        #endregion

        #region Private Methods

        [RequiresUnreferencedCode("GetType is not trim compatible")]
        private List<StepProgressBarItem> GenerateStepProgressBarItem()
        {
            stepProgressBarItems = new List<StepProgressBarItem>();
            if (ItemsSource == null)
            {
                return stepProgressBarItems;
            }

            if (ItemsSource is not IEnumerable items)
            {
                return stepProgressBarItems;
            }

            PropertyInfoCache = new Dictionary<string, StepItemPropertyInfo>();
            // If any element is a StepProgressBarItem, the source is enumerated directly as step
            // items. Otherwise the mapping is applied, and without a mapping the list stays empty.
            if (items.OfType<StepProgressBarItem>().Any())
            {
                foreach (StepProgressBarItem item in items)
                {
                    stepProgressBarItems.Add(item);
                }
            }
            else if (StepProgressBarMapping != null)
            {
                // Property accessors are resolved from the first element's runtime type only.
                // Later elements are read with those same accessors.
                UpdatePropertyAccessorInfo(GetFirstItem(items), StepProgressBarMapping);
                foreach (var obj in items)
                {
                    var stepProgressBarItem = CreateStepProgressBarItem(obj);
                    stepProgressBarItems.Add(stepProgressBarItem);
                }
            }

            return stepProgressBarItems;
        }

        internal static object? GetFirstItem(IEnumerable items)
        {
            var enumerator = items.GetEnumerator();
            if (enumerator == null || !enumerator.MoveNext())
            {
                return null;
            }

            return enumerator.Current;
        }

        [UnconditionalSuppressMessage("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break functionality when trimming application code", Justification = "<Pending>")]
        private void AddChildren()
        {
            // The maximum text sizes must be computed before step views are created, because each
            // view receives them.
            stepProgressBarItems = GenerateStepProgressBarItem();
            maximumPrimaryTextAreaSize = GetMaximumPrimaryTextAreaSize();
            maximumSecondaryTextAreaSize = GetMaximumSecondaryTextAreaSize();
            for (int i = 0; i < stepProgressBarItems.Count; i++)
            {
                var isLastStep = i == stepProgressBarItems.Count - 1;
                StepView stepView = new(this, stepProgressBarItems[i], i, maximumPrimaryTextAreaSize, maximumSecondaryTextAreaSize, isLastStep);
                stepViews.Add(stepView);
                Children.Add(stepView);
            }

            InitializeToolTipView();
        }

        private void InitializeToolTipView()
        {
            if (!ShowToolTip)
            {
                return;
            }

            // The tooltip layer ignores input, so taps pass through to the steps underneath.
            toolTipLayout = [];
            toolTipLayout.InputTransparent = true;
            toolTipView = new ToolTipView(this);
            toolTipLayout.Add(toolTipView);
            Children.Add(toolTipLayout);
        }

        private void UpdateTextAreaSize()
        {
            maximumPrimaryTextAreaSize = GetMaximumPrimaryTextAreaSize();
            maximumSecondaryTextAreaSize = GetMaximumSecondaryTextAreaSize();
        }

        Size GetMaximumPrimaryTextAreaSize()
        {
            double width = 0, height = 0;
            for (int index = 0; index < stepProgressBarItems?.Count; index++)
            {
                var item = stepProgressBarItems[index];
                if (PrimaryTextTemplate == null)
                {
                    if (item.PrimaryText == null && item.PrimaryFormattedText == null)
                    {
                        continue;
                    }
                    // Text is measured at the largest font size among the three statuses, so the
                    // text area does not change size when a step changes status.
                    var maximumFontSize = Math.Max(Math.Max(CompletedStepSettings!.TextStyle!.FontSize, InProgressStepSettings!.TextStyle!.FontSize), NotStartedStepSettings!.TextStyle!.FontSize);
                    StepTextStyle textStyle = new() { FontSize = maximumFontSize, Parent = this };
                    var textMeasure = StepProgressBarHelper.GetPrimaryTextSize(item, textStyle);
                    width = Math.Max(width, textMeasure.Width);
                    height = Math.Max(height, textMeasure.Height);
                }
                else
                {
                    var primaryCustomView = PrimaryTextTemplate;
                    // The template view is created once per item and reused on later passes.
                    item.PrimaryCustomView ??= StepProgressBarHelper.GetTemplateView(primaryCustomView, item, this);
                    if (item.PrimaryCustomView == null)
                    {
                        continue;
                    }

                    // A template view with no width request defaults to 100. With no height
                    // request, it defaults to the marker size plus twice the padding plus the
                    // track size.
                    item.PrimaryCustomView.WidthRequest = item.PrimaryCustomView.WidthRequest <= 0 ? 100 : item.PrimaryCustomView.WidthRequest;
                    item.PrimaryCustomView.HeightRequest = item.PrimaryCustomView.HeightRequest <= 0 ? StepProgressBarHelper.GetActualStepSize(StepSize) + markerPadding * 2 + item.ProgressTrackSize : item.PrimaryCustomView.HeightRequest;
                    width = Math.Max(width, item.PrimaryCustomView.WidthRequest);
                    height = Math.Max(height, item.PrimaryCustomView.HeightRequest);
                }
            }
            return new Size(width, height);
        }

        Size GetMaximumSecondaryTextAreaSize()
        {
            double width = 0, height = 0;
            for (int index = 0; index < stepProgressBarItems?.Count; index++)
            {
                var item = stepProgressBarItems[index];
                if (SecondaryTextTemplate == null)
                {
                    if (item.SecondaryText == null && item.SecondaryFormattedText == null)
                    {
                        continue;
                    }
                    var maximumFontSize = Math.Max(Math.Max(CompletedStepSettings!.TextStyle!.FontSize, InProgressStepSettings!.TextStyle!.FontSize), NotStartedStepSettings!.TextStyle!.FontSize);
                    StepTextStyle textStyle = new() { FontSize = maximumFontSize, Parent = this };
                    var textMeasure = StepProgressBarHelper.GetSecondaryTextSize(item, textStyle);
                    width = Math.Max(width, textMeasure.Width);
                    height = Math.Max(height, textMeasure.Height);
                }
                else
                {
                    var secondaryCustomView = SecondaryTextTemplate;
                    item.SecondaryCustomView ??= StepProgressBarHelper.GetTemplateView(secondaryCustomView, item, this);
                    if (item.SecondaryCustomView == null)
                    {
                        continue;
                    }

                    item.SecondaryCustomView.WidthRequest = item.SecondaryCustomView.WidthRequest <= 0 ? 100 : item.SecondaryCustomView.WidthRequest;
                    item.SecondaryCustomView.HeightRequest = item.SecondaryCustomView.HeightRequest <= 0 ? StepProgressBarHelper.GetActualStepSize(StepSize) + markerPadding * 2 + item.ProgressTrackSize : item.SecondaryCustomView.HeightRequest;
                    width = Math.Max(width, item.SecondaryCustomView.WidthRequest);
                    height = Math.Max(height, item.SecondaryCustomView.HeightRequest);
                }
            }
            return new Size(width, height);
        }

        [RequiresUnreferencedCode("GetType is not trim compatible")]
        private void UpdatePropertyAccessorInfo(object? propertySource, StepProgressBarItemMapping? mapping)
        {
            if (propertySource == null || mapping == null)
            {
                return;
            }

            UpdatePropertyInfoCache(propertySource!.GetType(), mapping);
        }

        private void UpdatePropertyInfoCache([DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicProperties)] Type type, StepProgressBarItemMapping mapping)
        {
            var stepItemProperties = typeof(StepProgressBarItem).GetProperties().ToList();
            var itemSourceProperties = typeof(StepProgressBarItemMapping).GetProperties();
            foreach (var item in itemSourceProperties)
            {
                var mappingPath = item.GetValue(mapping) as string;
                if (mappingPath == null)
                {
                    continue;
                }

                var property = type.GetProperty(mappingPath);
                if (property == null)
                {
                    continue;
                }
                var stepPropertyAccessor = FastReflectionCaches.PropertyAccessorCache.Get(property);

                var stepItemProperty = stepItemProperties.FirstOrDefault(cp => cp.Name == item.Name);
                // Mapping property names are translated to StepProgressBarItem property names. Any
                // other mapping keeps its own name when matched.
                if (item.Name == nameof(StepProgressBarItemMapping.StatusMapping))
                {
                    stepItemProperty = stepItemProperties.FirstOrDefault(cp => cp.Name == nameof(StepProgressBarItem.Status));
                }
                if (item.Name == nameof(StepProgressBarItemMapping.PrimaryTextMapping))
                {
                    stepItemProperty = stepItemProperties.FirstOrDefault(cp => cp.Name == nameof(StepProgressBarItem.PrimaryText));
                }
                if (item.Name == nameof(StepProgressBarItemMapping.SecondaryTextMapping))
                {
                    stepItemProperty = stepItemProperties.FirstOrDefault(cp => cp.Name == nameof(StepProgressBarItem.SecondaryText));
                }
                if (item.Name == nameof(StepProgressBarItemMapping.ProgressValueMapping))
                {
                    stepItemProperty = stepItemProperties.FirstOrDefault(cp => cp.Name == "ProgressValue");
                }
                if (item.Name == nameof(StepProgressBarItemMapping.ImageSourceMapping))
                {
                    stepItemProperty = stepItemProperties.FirstOrDefault(cp => cp.Name == nameof(StepProgressBarItem.ImageSource));
                }

                if (stepItemProperty != null)
                {
                    var progressPropertyAccessor = FastReflectionCaches.PropertyAccessorCache.Get(stepItemProperty);
                    // The cache key is the mapping property name, so one source type is cached per
                    // items build.
                    PropertyInfoCache?.Add(item.Name, new StepItemPropertyInfo(progressPropertyAccessor, stepPropertyAccessor));
                }
            }
        }

        private void WireEvents()
        {
            if (NotStartedStepSettings is not null)
            {
                NotStartedStepSettings.StepProgressBarPropertyChanged += OnNotStartedPropertyChanged;
                if (NotStartedStepSettings.TextStyle is not null)
                {
                    NotStartedStepSettings.TextStyle.PropertyChanged += OnNotStartedTextStylePropertyChanged;
                }
            }
            if (InProgressStepSettings is not null)
            {
                InProgressStepSettings.StepProgressBarPropertyChanged += OnInProgressPropertyChanged;
                if (InProgressStepSettings.TextStyle is not null)
                {
                    InProgressStepSettings.TextStyle.PropertyChanged += OnInProgressTextStylePropertyChanged;
                }
            }
            if (CompletedStepSettings is not null)
            {
                CompletedStepSettings.StepProgressBarPropertyChanged += OnCompletedPropertyChanged;
                if (CompletedStepSettings.TextStyle is not null)
                {
                    CompletedStepSettings.TextStyle.PropertyChanged += OnCompletedTextStylePropertyChanged;
                }
            }
        }


        /// <summary>
        /// Method to animate the <see cref="StepView"/> in <see cref="SfStepProgressBar"/>
        /// </summary>
        void AnimateProgress()
        {
            if (stepViews == null || stepProgressBarItems == null || stepViews.Count == 0)
            {
                return;
            }

            var activeStep = GetValidActiveStepIndex();
            // There is nothing to animate when there is no active step and no backward move is
            // pending.
            if (activeStep < 0 && oldActiveStepIndex == -1)
            {
                return;
            }
            int startIndex;
            if (oldActiveStepIndex == -1)
            {
                //Compute the animation start index.
                startIndex = GetAnimationStartIndex();
            }
            else
            {
                //Compute the animation start index.
                startIndex = oldActiveStepIndex < 0 ? 0 : oldActiveStepIndex - (ActiveStepProgressValue <= 0 ? 1 : 0);
                startIndex = startIndex < 0 ? 0 : startIndex;
            }

            // Hooks the progress-changed handlers on each connector from the start index up to the
            // one before the active step. Each handler is removed before it is added, so repeated
            // animation passes never attach it twice.
            for (int index = startIndex; index <= activeStep - 1; index++)
            {
                // The last step draws no connector beyond itself, so the loop stops before
                // touching it.
                if (index == stepViews.Count - 1) //last item
                {
                    break;
                }
                var progressBar = stepViews[index].ProgressBar;
                if (progressBar != null)
                {
                    progressBar.PropertyChanged -= ProgressBar_PropertyChanged;
                    progressBar.ProgressChanged -= ProgressBar_ProgressChanged;

                    progressBar.PropertyChanged += ProgressBar_PropertyChanged;
                    progressBar.ProgressChanged += ProgressBar_ProgressChanged;
                    progressBar.AnimationEasing = Easing.CubicIn;
                }
            }

            // Captures the status before it is overwritten, so the status-changed event reports
            // the real transition. The event is raised only when the status actually differs.
            var oldStatus = stepViews[startIndex].StepProgressBarItem.Status;
            // The start step is set to InProgress when moving backward to a step above zero,
            // NotStarted when there is no active step, and Completed otherwise.
            if (oldActiveStepIndex > 0 && startIndex != 0)
            {
                stepViews[startIndex].StepProgressBarItem.Status = StepStatus.InProgress;
            }
            else if (activeStep < 0)
            {
                stepViews[startIndex].StepProgressBarItem.Status = StepStatus.NotStarted;
            }
            else
            {
                stepViews[startIndex].StepProgressBarItem.Status = StepStatus.Completed;
            }
            RaiseStepStatusChangedEvent(stepViews[startIndex].StepProgressBarItem, oldStatus, stepViews[startIndex].StepProgressBarItem.Status);
            // Picks the connector whose progress starts the animation. Moving backward, it is the
            // one just before the old active step, shifted back one more when the active progress
            // value is zero. Moving forward, it is the start index. Example: old index 3 with
            // value 0 gives 3 - 1 - 1 = 1.
            var newIndex = oldActiveStepIndex != -1 ? oldActiveStepIndex <= 0 ? 0 : oldActiveStepIndex - 1 - (ActiveStepProgressValue <= 0 ? 1 : 0) : (oldActiveStepIndex > startIndex) ? oldActiveStepIndex - 1 : startIndex;
            // Clamps the index so that going back from step 0 or 1 never indexes below zero.
            newIndex = newIndex < 0 ? 0 : newIndex;
            var progress = stepViews[newIndex].ProgressBar;
            if (progress != null)
            {
                // Only the connector leading directly into the active step takes the partial
                // active value. Any other connector fills to 100 when moving forward and empties
                // to 0 when moving backward.
                if (activeStep == newIndex + 1)
                {
                    progress.Progress = GetActiveStepProgressValue();
                }
                else
                {
                    progress.Progress = (oldActiveStepIndex == -1 && activeStep > 0) ? 100 : 0;
                }
            }
            UpdateStepViewOnAnimation(stepViews[startIndex], stepViews[startIndex].StepProgressBarItem.Status);
            // Once set, arranging no longer queues its own animation. Later animations come only
            // from ActiveStepIndex changes or items resets.
            isAnimationStarted = true;
        }

        private void ProgressBar_ProgressChanged(object? sender, ProgressValueEventArgs e)
        {
            if (stepViews == null || stepProgressBarItems == null || stepViews.Count == 0)
            {
                return;
            }

            var activeStep = GetValidActiveStepIndex();
            if (activeStep == -1 && oldActiveStepIndex == -1)
            {
                return;
            }

            var currentStep = stepViews.FirstOrDefault(x => x.ProgressBar != null && x.ProgressBar.Equals(sender));
            if (currentStep == null)
            {
                return;
            }

            var currentIndex = Children.IndexOf(currentStep);
            int nextIndex = 0;
            // When moving backward, the handler walks toward lower indexes, clamping at 0. When
            // moving forward, it walks to the next index.
            if (oldActiveStepIndex >= 0)
            {
                nextIndex = currentIndex - 1 == -1 ? 0 : currentIndex - 1;
            }
            else
            {
                nextIndex = currentIndex + 1;
            }
            // Moving backward, the step after this connector leaves InProgress. It takes the
            // active status if it is the active step, and NotStarted otherwise.
            if (oldActiveStepIndex > 0)
            {
                var currentStepView = stepViews[currentIndex + 1];
                currentStepView.StepProgressBarItem.Status = currentIndex + 1 == activeStep ? GetActiveStepStatus() : StepStatus.NotStarted;
                RaiseStepStatusChangedEvent(currentStepView.StepProgressBarItem, StepStatus.InProgress, currentStepView.StepProgressBarItem.Status);
                UpdateStepViewOnAnimation(currentStepView, currentStepView.StepProgressBarItem.Status);
                // When the active index drops below zero and the second step is already
                // NotStarted, the first step is also reset to NotStarted.
                if (stepViews[1].StepProgressBarItem.Status == StepStatus.NotStarted && activeStep < 0 && nextIndex - 1 < 0)
                {
                    var nextStepView = stepViews[nextIndex];
                    nextStepView.StepProgressBarItem.Status = StepStatus.NotStarted;
                    RaiseStepStatusChangedEvent(nextStepView.StepProgressBarItem, StepStatus.Completed, nextStepView.StepProgressBarItem.Status);
                    UpdateStepViewOnAnimation(nextStepView, nextStepView.StepProgressBarItem.Status);
                }
            }
            var nextStepItem = stepProgressBarItems[nextIndex];
            // Moving forward, steps reached up to the active index become Completed, except
            // the active step itself, which takes its progress-based status.
            if (oldActiveStepIndex == -1 && nextIndex > 0)
            {
                if (nextIndex <= activeStep)
                {
                    nextStepItem.Status = nextIndex == activeStep ? GetActiveStepStatus() : StepStatus.Completed;
                    RaiseStepStatusChangedEvent(nextStepItem, StepStatus.InProgress, nextStepItem.Status);
                    UpdateStepViewOnAnimation(stepViews[nextIndex], nextStepItem.Status);
                }
            }
            var stepProgress = stepViews[currentIndex].ProgressBar;
            if (stepProgress != null)
            {
                // The connector is painted in the completed color only when it is full, and in the
                // in-progress color otherwise.
                if (stepProgress.Progress == 100)
                {
                    stepProgress.ProgressFill = CompletedStepSettings!.ProgressColor;
                }
                else
                {
                    stepProgress.ProgressFill = InProgressStepSettings!.ProgressColor;
                }
            }
            var nextStepProgress = stepViews[nextIndex].ProgressBar;
            // Chains the animation by setting the next connector's progress. Connectors before the
            // one feeding the active step fill to 100, the feeding connector takes the active
            // value, and any other goes to 100 forward or 0 backward.
            if (nextStepProgress != null && (oldActiveStepIndex != -1 ? nextIndex <= oldActiveStepIndex : nextIndex < activeStep))
            {
                if (nextIndex < activeStep - 1)
                {
                    nextStepProgress.Progress = 100;
                }
                else if (nextIndex == activeStep - 1)
                {
                    nextStepProgress.Progress = GetActiveStepProgressValue();
                }
                else
                {
                    nextStepProgress.Progress = ((oldActiveStepIndex == -1 && activeStep > 0) ? 100 : 0);
                }
            }
        }

        private void ProgressBar_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(SfLinearProgressBar.Progress))
            {
                return;
            }

            // Return if collection is null or count is zero
            if (stepViews == null || stepProgressBarItems == null || stepViews.Count == 0)
            {
                return;
            }

            var currentStep = stepViews.FirstOrDefault(x => x.ProgressBar != null && x.ProgressBar.Equals(sender));
            if (currentStep == null)
            {
                return;
            }

            var currentIndex = Children.IndexOf(currentStep);
            var nextIndex = currentIndex + 1;
            // The next step's status is read here, before the bounds check that follows.
            var currentStepStatus = stepViews[nextIndex].StepProgressBarItem.Status;
            if (nextIndex >= stepViews.Count)
            {
                return;
            }

            var progress = stepViews[currentIndex].ProgressBar;
            if (progress != null)
            {
                progress.ProgressFill = InProgressStepSettings!.ProgressColor;
            }
            // Any change to a connector's progress marks the step it leads into as InProgress
            // while the animation runs.
            stepViews[nextIndex].StepProgressBarItem.Status = StepStatus.InProgress;
            RaiseStepStatusChangedEvent(stepViews[nextIndex].StepProgressBarItem, currentStepStatus, stepViews[nextIndex].StepProgressBarItem.Status);
            UpdateStepViewOnAnimation(stepViews[nextIndex], stepViews[nextIndex].StepProgressBarItem.Status);
        }

        /// <summary>
        /// Method to invoke StepStatusChanged event.
        /// </summary>
        /// <param name="stepProgressBarItem">StepProgressBarItem to raise Step Status Changed Event</param>
        /// <param name="oldStatus">StepStatus to indicate old Status</param>
        /// <param name="newStatus">StepStatus to indicate new Status</param>
        void RaiseStepStatusChangedEvent(StepProgressBarItem stepProgressBarItem, StepStatus oldStatus, StepStatus newStatus)
        {
            if (newStatus != oldStatus)
            {
                StepStatusChanged?.Invoke(this, new StepStatusChangedEventArgs()
                {
                    StepItem = stepProgressBarItem,
                    NewStatus = newStatus,
                    OldStatus = oldStatus
                });
            }
        }

        /// <summary>
        /// Method to create <see cref="StepProgressBarItem"/> with the given object.
        /// </summary>
        /// <param name="obj">Object from ItemsSource to get data based on mapping property.</param>
        /// <returns>New <see cref="StepProgressBarItem"/> .</returns>
        StepProgressBarItem CreateStepProgressBarItem(object obj)
        {
            StepProgressBarItem item = new();
            // Return if collection is null
            if (PropertyInfoCache == null)
            {
                return item;
            }

            foreach (var propertyCache in PropertyInfoCache)
            {
                if (propertyCache.Value.ObjectInfo == null || propertyCache.Value.StepItemInfo == null)
                {
                    continue;
                }

                var value = propertyCache.Value.ObjectInfo.GetValue(obj);
                if (value != null)
                {
                    propertyCache.Value.StepItemInfo.SetValue(item, value);
                }
            }
            return item;
        }

        StepStatus GetActiveStepStatus()
        {
            var progressValue = GetActiveStepProgressValue();
            // A clamped value of exactly 100 counts as Completed and exactly 0 as NotStarted.
            // Anything in between is InProgress.
            if (progressValue == 100)
            {
                return StepStatus.Completed;
            }
            else if (progressValue == 0)
            {
                return StepStatus.NotStarted;
            }

            return StepStatus.InProgress;
        }

        int GetAnimationStartIndex()
        {
            var index = 0;
            foreach (StepView stepView in stepViews)
            {
                if (stepView.StepProgressBarItem.Status != StepStatus.Completed)
                {
                    // Returns the step before the first non-completed one, so the connector
                    // leading into it is animated. The first step has no predecessor, so index 0
                    // is kept.
                    return index == 0 ? index : index - 1;
                }

                index++;
            }

            // When every step is completed, the index equals the count and is clamped to the last
            // step. For an empty list this returns -1.
            return index >= stepViews.Count ? index - 1 : index;
        }

        /// <summary>
        /// Method to get valid ActiveStepIndex.
        /// </summary>
        /// <returns>Valid active step index</returns>
        int GetValidActiveStepIndex()
        {
            // Negative means no active step. Indexes past the end are clamped to the last step, so
            // a value of 10 with 4 steps resolves to 3.
            if (ActiveStepIndex < 0)
            {
                return -1;
            }
            else if (ActiveStepIndex >= stepViews.Count)
            {
                return stepViews.Count - 1;
            }

            return ActiveStepIndex;
        }

        /// <summary>
        /// Method to update the <see cref="StepView"/> in step progress bar when animation.
        /// </summary>
        /// <param name="stepView">Index of Step to update step view</param>
        /// <param name="status">StepStatus to indicate new Status</param>
        void UpdateStepViewOnAnimation(StepView stepView, StepStatus status)
        {
            InvalidateMeasure();
            stepView.UpdateProgressBarWidth();
            stepView.UpdateTextStyle(status);
            stepView.UpdateStepView();
        }

        /// <summary>
        /// Method to get the measured rectangular area for the StepView.
        /// </summary>
        /// <param name="left">Left position for step view.</param>
        /// <param name="top">Top position for step view.</param>
        /// <param name="primaryTextArea">Maximum primary text area size.</param>
        /// <param name="secondaryTextArea">Maximum secondary text area size.</param>
        /// <param name="isOrientationVertical">Flag to indicate the orientation of the StepProgressBar.</param>
        /// <param name="contentWidth">Content width of the StepView.</param>
        /// <param name="isContentWidthMoreThanText">Flag to indicate the Text width of the StepView.</param>
        /// <param name="index">Item index</param>
        /// <param name="progressTrackSize">ProgressTrackSize</param>
        /// <returns>Measured rectangular area for the StepView.</returns>
        Rect GetStepRectForSingleText(double left, double top, Size primaryTextArea, Size secondaryTextArea, bool isOrientationVertical, double contentWidth, bool isContentWidthMoreThanText, int index, double progressTrackSize)
        {
            double width = 0;
            double height = 0;

            var isLastIndex = index == stepProgressBarItems?.Count - 1;
            var labelSpacing = LabelSpacing < 0 ? 0 : LabelSpacing;
            if (isOrientationVertical)
            {
                if (LabelPosition == LabelPosition.Top || LabelPosition == LabelPosition.Bottom)
                {
                    width = Math.Max(secondaryTextArea.Width, contentWidth) + markerPadding;
                    // Labels above or below a vertical step add the text height and spacing. The
                    // last step omits the track, and the constant 4 trims the padding.
                    height = contentWidth + primaryTextArea.Height + labelSpacing + (markerPadding * 2) + (isLastIndex ? 0 : progressTrackSize) - 4;
                }
                else if (LabelPosition == LabelPosition.Start || LabelPosition == LabelPosition.End)
                {
                    width = secondaryTextArea.Width + contentWidth + labelSpacing + markerPadding;
                    // In a vertical layout with labels to the side, each non-last step stacks the
                    // marker over the taller of the text and the track.
                    height = (isLastIndex ? Math.Max(primaryTextArea.Height, contentWidth) : (contentWidth + Math.Max(primaryTextArea.Height, progressTrackSize))) + (markerPadding * 2) - 4;
                }
            }
            else
            {
                if (LabelPosition == LabelPosition.Top || LabelPosition == LabelPosition.Bottom)
                {
                    if (isLastIndex)
                    {
                        width = isContentWidthMoreThanText ? contentWidth : primaryTextArea.Width;
                    }
                    else
                        width = (isContentWidthMoreThanText ? contentWidth : (primaryTextArea.Width + contentWidth) / 2) + markerPadding + Math.Max(primaryTextArea.Width, progressTrackSize);
                    height = secondaryTextArea.Height + contentWidth + labelSpacing;
                }
                else if (LabelPosition == LabelPosition.Start || LabelPosition == LabelPosition.End)
                {
                    // In a horizontal layout with labels to the side, the step adds text, marker,
                    // spacing, padding, 4, and the track for every step except the last.
                    width = primaryTextArea.Width + contentWidth + labelSpacing + markerPadding + 4 + (isLastIndex ? 0 : progressTrackSize);
                    height = Math.Max(secondaryTextArea.Height, contentWidth);
                }
            }

            return new Rect(left, top, width, height);
        }

        /// <summary>
        /// Method to get the measured rectangular area for the StepView.
        /// </summary>
        /// <param name="left">Left position for step view.</param>
        /// <param name="top">Top position for step view.</param>
        /// <param name="isOrientationVertical">Flag to indicate the orientation of the StepProgressBar.</param>
        /// <param name="maximumPrimaryTextWidth">Maximum text width.</param>
        /// <param name="maximumStepTextHeight">Maximum text height.</param>
        /// <param name="contentWidth">Content width of the StepView.</param>
        /// <param name="isContentWidthMoreThanText">Flag to indicate the Text width of the StepView.</param>
        /// <param name="index">Item index</param>
        /// <param name="progressTrackValue">ProgressTrackSize</param>
        /// <returns>Measured rectangular area for the StepView.</returns>
        Rect GetStepRect(double left, double top, bool isOrientationVertical, double maximumPrimaryTextWidth, double maximumStepTextHeight, double contentWidth, bool isContentWidthMoreThanText, int index, double progressTrackValue)
        {
            double width = 0;
            double height = 0;

            var primaryTextWidth = maximumPrimaryTextAreaSize.Width;
            var secondaryTextWidth = maximumSecondaryTextAreaSize.Width;
            var primaryTextHeight = maximumPrimaryTextAreaSize.Height;
            var secondaryTextHeight = maximumSecondaryTextAreaSize.Height;
            var isLastIndex = index == stepProgressBarItems?.Count - 1;
            var labelSpacing = LabelSpacing < 0 ? 0 : LabelSpacing;
            if (isOrientationVertical)
            {
                // In a vertical layout with both texts, the two text areas sit on either side of
                // the marker, each separated by the label spacing.
                width = primaryTextWidth + secondaryTextWidth + contentWidth + (labelSpacing * 2);
                height = (isLastIndex ? Math.Max(maximumStepTextHeight, contentWidth) : (contentWidth + Math.Max(maximumStepTextHeight, progressTrackValue))) + (markerPadding * 2) - 4;
            }
            else
            {
                if (isLastIndex)
                {
                    width = isContentWidthMoreThanText ? contentWidth : maximumPrimaryTextWidth;
                }
                else
                {
                    // In a horizontal layout with both texts, a wider label is centered on the
                    // marker, so only half of the label past the marker is counted before the
                    // track.
                    width = (isContentWidthMoreThanText ? contentWidth : (maximumPrimaryTextWidth + contentWidth) / 2) + markerPadding + Math.Max(maximumPrimaryTextWidth, progressTrackValue);
                }
                height = primaryTextHeight + secondaryTextHeight + contentWidth + (labelSpacing * 2);
            }
            return new Rect(left, top, width, height);
        }

        /// <summary>
        /// Method to get the active step progress value with have 0 to 100 value range.
        /// </summary>
        /// <returns>Validated active step progress value.</returns>
        double GetActiveStepProgressValue()
        {
            // Clamps the progress value to the range 0 to 100. For example, 140 becomes 100 and -5
            // becomes 0.
            if (ActiveStepProgressValue < 0)
            {
                return 0;
            }
            else if (ActiveStepProgressValue > 100)
            {
                return 100;
            }

            return ActiveStepProgressValue;
        }

        /// <summary>
        /// Method to get the text value from the StepProgressBarItem based on whether the formatted text has a value, or else it returns the primary text.
        /// </summary>
        /// <param name="item">StepProgressBarItem to get the primary text value.</param>
        /// <returns>Primary text value.</returns>
        string GetPrimaryText(StepProgressBarItem item)
        {
            if (item.PrimaryFormattedText != null)
            {
                return item.PrimaryFormattedText.ToString()!;
            }
            else if (item.PrimaryText != null)
            {
                return item.PrimaryText;
            }

            return string.Empty;
        }

        string GetSecondaryText(StepProgressBarItem item)
        {
            if (item.SecondaryFormattedText != null)
            {
                return item.SecondaryFormattedText.ToString()!;
            }
            else if (item.SecondaryText != null)
            {
                return item.SecondaryText;
            }

            return string.Empty;
        }
        #region Tooltip
        Point GetToolTipPosition(StepProgressBarItem item)
        {
            if (stepProgressBarItems == null)
                return new();
            var markerSize = StepProgressBarHelper.GetActualStepSize(StepSize);
            var labelSpacing = LabelSpacing < 0 ? 0 : LabelSpacing;
            int currentIndex = stepProgressBarItems.IndexOf(item);
            StepView stepView = stepViews[currentIndex];
            bool isPrimaryTextHaveValue = !maximumPrimaryTextAreaSize.IsZero && !maximumSecondaryTextAreaSize.IsZero;
            // This flag is true for horizontal orientation despite its name, so the branches below
            // treat the true case as horizontal.
            bool isOrientationVertical = Orientation == StepProgressBarOrientation.Horizontal;
            var settings = StepProgressBarHelper.GetStepSettings(item.Status, this);
            var primaryTextSize = StepProgressBarHelper.GetPrimaryTextSize(item, settings.TextStyle!);
            var secondaryTextSize = StepProgressBarHelper.GetSecondaryTextSize(item, settings.TextStyle!);

            double x = stepView.Bounds.X;
            // The tooltip anchor sits 4 units below the step's top edge.
            double y = stepView.Bounds.Y + 4;
            // extraX is half of the marker plus padding, which is the horizontal center of the
            // marker.
            double extraX = (markerSize + markerPadding) / 2;

            if (isPrimaryTextHaveValue)
            {
                if (isOrientationVertical)
                {
                    var maximumTextWidth = Math.Max(primaryTextSize.Width, secondaryTextSize.Width);
                    var isContentWidthMoreThanText = markerSize > maximumTextWidth;
                    var maximumTextHeight = Math.Max(primaryTextSize.Height, secondaryTextSize.Height);
                    return new Point(x + (isContentWidthMoreThanText ? extraX : maximumTextWidth / 2), y + maximumTextHeight + labelSpacing);
                }
                else
                {
                    return new Point(x + maximumSecondaryTextAreaSize.Width + extraX + labelSpacing, y);
                }
            }
            else
            {
                var primaryTextArea = maximumPrimaryTextAreaSize.IsZero ? secondaryTextSize : primaryTextSize;
                var secondaryTextArea = maximumPrimaryTextAreaSize.IsZero ? maximumSecondaryTextAreaSize : maximumPrimaryTextAreaSize;
                var isContentWidthMoreThanText = markerSize > primaryTextArea.Width;
                if (isOrientationVertical)
                {
                    if (LabelPosition == LabelPosition.Start)
                    {
                        return new Point(x + primaryTextArea.Width + labelSpacing + extraX, y);
                    }
                    else if (LabelPosition == LabelPosition.End)
                    {
                        return new Point(x + extraX, y);
                    }
                    else if (LabelPosition == LabelPosition.Top)
                    {
                        return new Point(x + (isContentWidthMoreThanText ? extraX : primaryTextArea.Width / 2), y + primaryTextArea.Height + labelSpacing);
                    }
                    else if (LabelPosition == LabelPosition.Bottom)
                    {
                        return new Point(x + (isContentWidthMoreThanText ? extraX : primaryTextArea.Width / 2), y);
                    }
                }
                else
                {
                    if (LabelPosition == LabelPosition.Start)
                    {
                        return new Point(x + secondaryTextArea.Width + labelSpacing + extraX, y);
                    }
                    else if (LabelPosition == LabelPosition.End)
                    {
                        return new Point(x + extraX, y);
                    }
                    else if (LabelPosition == LabelPosition.Top)
                    {
                        return new Point(x + (isContentWidthMoreThanText ? extraX : secondaryTextArea.Width / 2) + 4, y + secondaryTextArea.Height + labelSpacing);
                    }
                    else if (LabelPosition == LabelPosition.Bottom)
                    {
                        return new Point(x + (isContentWidthMoreThanText ? extraX : secondaryTextArea.Width / 2) + 4, y);
                    }
                }
            }
            return new Point();
        }

        void OnToolTipSettingsPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == null)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case nameof(ToolTipSettings.TextStyle):
                    // A newly assigned tooltip text style is subscribed with the settings handler,
                    // which hides the tooltip and redoes its layout.
                    ToolTipSettings.TextStyle!.PropertyChanged += OnToolTipSettingsPropertyChanged;
                    break;
            }
            HideToolTip();
            toolTipView?.InvalidateToolTipLayout();
        }
        internal void UpdateToolTipView()
        {
            var hasShowToolTipvalue = ShowToolTip;
            // Switching ShowToolTip on with no layer creates one, and switching it off removes the
            // layer. InitializeToolTipView itself does nothing while ShowToolTip is false.
            if (toolTipLayout == null)
            {

                InitializeToolTipView();
            }
            else if (!hasShowToolTipvalue && toolTipLayout != null)
            {
                RemoveToolTipView();
            }
        }

        private void RemoveToolTipView()
        {
            if (toolTipLayout == null || toolTipView == null)
            {
                return;
            }

            toolTipLayout.Remove(toolTipView);
            Children.Remove(toolTipLayout);
            toolTipView = null;
            toolTipLayout = null;
        }

        void HideToolTip()
        {
            if (ShowToolTip)
            {
                toolTipView?.Hide(true);
            }
        }

        void IStepProgressBar.ShowTooltip(StepProgressBarItem item, bool showWithAnimation)
        {
            if (stepProgressBarItems == null || toolTipLayout == null)
                return;
            // The target is a 1-by-1 point at the computed anchor, and the tooltip is placed
            // relative to it.
            var size = 1;
            var position = GetToolTipPosition(item);
            var bounds = new Rect(position.X, position.Y, size, size);

            toolTipView?.SetToolTipContent(item);
            toolTipView?.Show(Bounds, bounds, showWithAnimation);
            // The tooltip is measured and arranged directly to its helper's rectangle, so it
            // appears without waiting for a parent layout pass.
            if (toolTipView is IView view)
            {
                view.InvalidateMeasure();
                var rect = toolTipView.Helper.TooltipRect;
                view.Measure(rect.Width, rect.Height);
                view.Arrange(rect);
            }
        }

        void IStepProgressBar.HideTooltip()
        {
            if (toolTipView == null)
                return;

            toolTipView.Hide(true);
        }
        #endregion
        #endregion

        bool IStepProgressBar.IsRTLLayout => SfStepProgressBar.IsRTL(this);

        void IStepProgressBar.OnStepTapped(StepTappedEventArgs e)
        {
            StepTapped?.Invoke(this, e);
        }

    }

    /// <summary>
    /// Provides information about <see cref="SfStepProgressBar.StepStatusChanged"/> event.
    /// </summary>
    public class StepStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets a value that specifies the StepProgressBarItem which has to be updated the Status.
        /// </summary>
        public StepProgressBarItem StepItem { get; internal set; }

        /// <summary>
        /// Gets or sets a value that specifies the new StepStatus to update.
        /// </summary>
        public StepStatus NewStatus { get; set; }

        /// <summary>
        /// Gets or sets a value that specifies the old StepStatus to update.
        /// </summary>
        public StepStatus OldStatus { get; set; }
    }
}
