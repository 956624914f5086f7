// Stand-in for the vendor's SfSegmentedControl (Syncfusion.Maui.Buttons): only the members this repository calls.
using System.Collections;
using System.Collections.Specialized;

namespace Syncfusion.Maui.Buttons
{
    /// <summary>
    /// A row of segments, one a button, of which one at most is selected. The items are
    /// SfSegmentItems or any objects (their text is then ToString()). Tapping a segment selects it;
    /// every change of <see cref="SelectedIndex"/> redraws the row and raises <see cref="SelectionChanged"/>.
    /// </summary>
    public class SfSegmentedControl : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfSegmentedControl), null,
                propertyChanged: (b, o, n) => ((SfSegmentedControl)b).OnItemsSourceChanged((IEnumerable?)o, (IEnumerable?)n));

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int?), typeof(SfSegmentedControl), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((SfSegmentedControl)b).OnSelectedIndexChanged());

        public static readonly BindableProperty SelectionIndicatorSettingsProperty =
            BindableProperty.Create(nameof(SelectionIndicatorSettings), typeof(SelectionIndicatorSettings), typeof(SfSegmentedControl), null,
                defaultValueCreator: b => new SelectionIndicatorSettings(),
                propertyChanged: (b, o, n) => ((SfSegmentedControl)b).UpdateSegments());

        /// <summary>
        /// The selected segment always gets this fixed grey background, whatever
        /// SelectionIndicatorSettings holds. In the vendor's control, that background comes from
        /// the selection indicator settings.
        /// </summary>
        static readonly Color SelectedBackground = Color.FromArgb("#E0E0E0");

        readonly List<Button> segments = new List<Button>();
        readonly List<object> items = new List<object>();

        public event EventHandler? SelectionChanged;

        public IEnumerable? ItemsSource
        {
            get => (IEnumerable?)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int? SelectedIndex
        {
            get => (int?)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public SelectionIndicatorSettings SelectionIndicatorSettings
        {
            get => (SelectionIndicatorSettings)GetValue(SelectionIndicatorSettingsProperty);
            set => SetValue(SelectionIndicatorSettingsProperty, value);
        }

        void OnItemsSourceChanged(IEnumerable? oldItems, IEnumerable? newItems)
        {
            if (oldItems is INotifyCollectionChanged oldObserved)
            {
                oldObserved.CollectionChanged -= OnItemsChanged;
            }
            if (newItems is INotifyCollectionChanged newObserved)
            {
                newObserved.CollectionChanged += OnItemsChanged;
            }
            BuildSegments();
        }

        void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e) => BuildSegments();

        void BuildSegments()
        {
            Clear();
            ColumnDefinitions.Clear();
            segments.Clear();
            items.Clear();
            if (ItemsSource != null)
            {
                items.AddRange(ItemsSource.Cast<object>());
            }
            for (var i = 0; i < items.Count; i++)
            {
                var index = i;
                var segment = new Button
                {
                    Text = items[i] is SfSegmentItem item ? item.Text : items[i]?.ToString(),
                    CornerRadius = 0,
                    BorderWidth = 1,
                    BorderColor = Colors.LightGray,
                };
                segment.Clicked += (s, e) => SelectedIndex = index;
                ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
                this.Add(segment, i, 0);
                segments.Add(segment);
            }
            UpdateSegments();
        }

        void OnSelectedIndexChanged()
        {
            UpdateSegments();
            // The event carries only EventArgs.Empty, so handlers get no old or new index or item
            // and must read SelectedIndex. The vendor's control passes these in its own
            // selection-changed event arguments.
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        void UpdateSegments()
        {
            for (var i = 0; i < segments.Count; i++)
            {
                var selected = i == SelectedIndex;
                segments[i].BackgroundColor = selected ? SelectedBackground : Colors.Transparent;
                segments[i].TextColor = selected ? SelectionIndicatorSettings.TextColor
                    : (items[i] as SfSegmentItem)?.TextStyle?.TextColor ?? Colors.Black;
            }
        }
    }
}
