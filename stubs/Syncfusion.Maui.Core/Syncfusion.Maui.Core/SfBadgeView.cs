// Stand-in for the vendor's SfBadgeView (Syncfusion.Maui.Core): only the members this repository calls.
namespace Syncfusion.Maui.Core
{
    /// <summary>
    /// A view with a small text badge (a count, say) laid over it. The content and the badge are
    /// the two children of a one-cell grid; the badge hides while its text is empty.
    /// </summary>
    public class SfBadgeView : Grid
    {
        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(SfBadgeView), null,
                propertyChanged: (b, o, n) => ((SfBadgeView)b).OnContentChanged((View?)o, (View?)n));

        public static readonly BindableProperty BadgeTextProperty =
            BindableProperty.Create(nameof(BadgeText), typeof(string), typeof(SfBadgeView), string.Empty,
                propertyChanged: (b, o, n) => ((SfBadgeView)b).UpdateBadge());

        public static readonly BindableProperty BadgeSettingsProperty =
            BindableProperty.Create(nameof(BadgeSettings), typeof(BadgeSettings), typeof(SfBadgeView), null,
                defaultValueCreator: b => new BadgeSettings(),
                propertyChanged: (b, o, n) => ((SfBadgeView)b).Watch((BadgeSettings?)o, (BadgeSettings?)n));

        readonly Label badgeLabel;
        readonly Border badge;

        public SfBadgeView()
        {
            badgeLabel = new Label { TextColor = Colors.White, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            // The badge is red with white text and a fixed corner radius, and nothing here changes
            // those; the vendor's BadgeSettings also sets the badge's fill, text colour and
            // offset.
            badge = new Border { BackgroundColor = Colors.Red, StrokeThickness = 0, Padding = new Thickness(6, 1), StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 9 }, Content = badgeLabel };
            Add(badge);
            Watch(null, BadgeSettings);
        }

        public View? Content
        {
            get => (View?)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public string BadgeText
        {
            get => (string)GetValue(BadgeTextProperty);
            set => SetValue(BadgeTextProperty, value);
        }

        public BadgeSettings BadgeSettings
        {
            get => (BadgeSettings)GetValue(BadgeSettingsProperty);
            set => SetValue(BadgeSettingsProperty, value);
        }

        void OnContentChanged(View? oldContent, View? newContent)
        {
            if (oldContent != null)
            {
                Remove(oldContent);
            }
            if (newContent != null)
            {
                // Below the badge.
                Insert(0, newContent);
            }
        }

        void Watch(BadgeSettings? oldSettings, BadgeSettings? newSettings)
        {
            if (oldSettings != null)
            {
                oldSettings.PropertyChanged -= OnSettingsChanged;
            }
            if (newSettings != null)
            {
                newSettings.PropertyChanged += OnSettingsChanged;
            }
            UpdateBadge();
        }

        void OnSettingsChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) => UpdateBadge();

        void UpdateBadge()
        {
            badgeLabel.Text = BadgeText;
            badge.IsVisible = !string.IsNullOrEmpty(BadgeText);
            var settings = BadgeSettings;
            badgeLabel.FontSize = settings.FontSize;
            badgeLabel.FontAttributes = settings.FontAttributes;
            badgeLabel.FontFamily = settings.FontFamily;
            var position = settings.Position;
            badge.HorizontalOptions = position == BadgePosition.Center ? LayoutOptions.Center
                : position == BadgePosition.TopLeft || position == BadgePosition.BottomLeft ? LayoutOptions.Start : LayoutOptions.End;
            badge.VerticalOptions = position == BadgePosition.Center ? LayoutOptions.Center
                : position == BadgePosition.TopLeft || position == BadgePosition.TopRight ? LayoutOptions.Start : LayoutOptions.End;
        }
    }
}
