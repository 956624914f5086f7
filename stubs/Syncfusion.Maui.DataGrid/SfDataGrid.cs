// Stand-in for the vendor's SfDataGrid (Syncfusion.Maui.DataGrid): only the members this repository calls. It lays out a header row and a row per shown record, group caption and table summary as MAUI views.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using Syncfusion.Maui.Data;
using Syncfusion.Maui.GridCommon.ScrollAxis;

namespace Syncfusion.Maui.DataGrid
{
    /// <summary>
    /// Shows its items as rows of columns. The rows are the children of one vertical stack, in
    /// row-index order: 0 is the header row, then the top table summaries, the group captions and
    /// records in display order (children of collapsed groups left out) and the bottom table
    /// summaries. Rows are built again whenever the items, the columns or the grouping change.
    /// </summary>
    public class SfDataGrid : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(object), typeof(SfDataGrid), null, propertyChanged: OnItemsSourceChanged);

        // Width of a column that sets none in ColumnWidthMode.None, and indent of a caption per group level.
        private const double DefaultColumnWidth = 100;
        private const double GroupIndent = 12;

        private readonly VerticalStackLayout rowsLayout = new VerticalStackLayout();
        private readonly List<object?> rowItems = new List<object?>();
        private readonly List<DataGridColumn> generatedColumns = new List<DataGridColumn>();
        private List<DataGridColumn> shownColumns = new List<DataGridColumn>();
        private bool refreshing;
        private bool loaded;
        private ColumnWidthMode columnWidthMode;
        private double rowHeight = 48;
        private double headerRowHeight = 48;
        private string? groupCaptionTextFormat;
        private DataGridSummaryRow? captionSummaryRow;
        private bool autoExpandGroups = true;

        public SfDataGrid()
        {
            Content = new ScrollView { Orientation = ScrollOrientation.Both, Content = rowsLayout };
            Columns.CollectionChanged += OnColumnsChanged;
            GroupColumnDescriptions.CollectionChanged += (sender, e) => Refresh();
            TableSummaryRows.CollectionChanged += (sender, e) => Refresh();
            GroupSummaryRows.CollectionChanged += (sender, e) => Refresh();
        }

        /// <summary>Raised once, after the grid first has items to show.</summary>
        public event EventHandler? DataGridLoaded;

        public event EventHandler<DataGridCellTappedEventArgs>? CellTapped;

        public event EventHandler<DataGridCellDoubleTappedEventArgs>? CellDoubleTapped;

        /// <summary>Raised for each row as it is laid out, the header row included.</summary>
        public event EventHandler<DataGridQueryRowHeightEventArgs>? QueryRowHeight;

        /// <summary>Raised for each column the grid generates.</summary>
        public event EventHandler<DataGridAutoGeneratingColumnEventArgs>? AutoGeneratingColumn;

        /// <summary>Asks for the values of unbound rows.</summary>
        public event EventHandler<DataGridUnboundRowEventArgs>? QueryUnboundRow;

        /// <summary>The items: an enumerable (text is not taken as one); a collection that reports changes is followed.</summary>
        public object? ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>The shown items, grouped and summarised; null without items.</summary>
        public ICollectionViewAdv? View { get; private set; }

        public ColumnCollection Columns { get; } = new ColumnCollection();

        public ObservableCollection<GroupColumnDescription> GroupColumnDescriptions { get; } = new ObservableCollection<GroupColumnDescription>();

        public ObservableCollection<DataGridTableSummaryRow> TableSummaryRows { get; } = new ObservableCollection<DataGridTableSummaryRow>();

        /// <summary>Summary rows computed for each bottom-level group (not shown).</summary>
        public ObservableCollection<DataGridSummaryRow> GroupSummaryRows { get; } = new ObservableCollection<DataGridSummaryRow>();

        /// <summary>Rows whose values come from <see cref="QueryUnboundRow"/> (not shown).</summary>
        public ObservableCollection<DataGridUnboundRow> UnboundRows { get; } = new ObservableCollection<DataGridUnboundRow>();

        /// <summary>Header rows above the column headers (not shown).</summary>
        public ObservableCollection<DataGridStackedHeaderRow> StackedHeaderRows { get; } = new ObservableCollection<DataGridStackedHeaderRow>();

        /// <summary>Summary shown in each group's caption instead of <see cref="GroupCaptionTextFormat"/>.</summary>
        public DataGridSummaryRow? CaptionSummaryRow
        {
            get => captionSummaryRow;
            set
            {
                captionSummaryRow = value;
                Refresh();
            }
        }

        /// <summary>Caption of a group with {ColumnName}, {Key} and {ItemsCount}; null gives "{ColumnName} : {Key} - {ItemsCount} Items".</summary>
        public string? GroupCaptionTextFormat
        {
            get => groupCaptionTextFormat;
            set => SetAndBuildRows(ref groupCaptionTextFormat, value);
        }

        /// <summary>Whether tapping a group caption shows or hides the group's rows.</summary>
        public bool AllowGroupExpandCollapse { get; set; }

        /// <summary>Whether groups start expanded.</summary>
        public bool AutoExpandGroups
        {
            get => autoExpandGroups;
            set
            {
                autoExpandGroups = value;
                Refresh();
            }
        }

        public GroupingMode GroupingMode { get; set; }

        public AutoGenerateColumnsMode AutoGenerateColumnsMode { get; set; } = AutoGenerateColumnsMode.Reset;

        public ColumnWidthMode ColumnWidthMode
        {
            get => columnWidthMode;
            set => SetAndBuildRows(ref columnWidthMode, value);
        }

        public double RowHeight
        {
            get => rowHeight;
            set => SetAndBuildRows(ref rowHeight, value);
        }

        public double HeaderRowHeight
        {
            get => headerRowHeight;
            set => SetAndBuildRows(ref headerRowHeight, value);
        }

        public DataGridSelectionMode SelectionMode { get; set; }

        public DataGridSortingMode SortingMode { get; set; }

        public int FrozenColumnCount { get; set; }

        public DataGridStyle DefaultStyle { get; set; } = new DataGridStyle();

        /// <summary>The cell tapped last: its row index and its index among the shown columns.</summary>
        public RowColumnIndex CurrentCell { get; private set; }

        /// <summary>Builds the view and the rows again from the items.</summary>
        public void Refresh()
        {
            if (refreshing)
            {
                return;
            }

            refreshing = true;
            try
            {
                var items = ItemsSource is IEnumerable enumerable && ItemsSource is not string ? enumerable : null;
                if (AutoGenerateColumnsMode != AutoGenerateColumnsMode.None)
                {
                    GenerateColumns(items);
                }

                View = items == null ? null : new CollectionViewAdv(this, items);
                BuildRows();
            }
            finally
            {
                refreshing = false;
            }

            if (View != null && !loaded)
            {
                loaded = true;
                Dispatcher.Dispatch(() => DataGridLoaded?.Invoke(this, EventArgs.Empty));
            }
        }

        /// <summary>
        /// Taps a row as a user would (the cells' gesture recognizers call this): on a record row
        /// it raises CellTapped or CellDoubleTapped with the row's item; on a group caption it
        /// shows or hides the group when AllowGroupExpandCollapse is set.
        /// </summary>
        /// <param name="rowIndex">Row index as laid out: 0 is the header row.</param>
        /// <param name="columnIndex">Index among the shown columns.</param>
        public void TapRow(int rowIndex, int columnIndex = 0, bool doubleTap = false)
        {
            switch (rowItems[rowIndex])
            {
                case Group group when AllowGroupExpandCollapse && !doubleTap:
                    group.IsExpanded = !group.IsExpanded;
                    BuildRows();
                    break;
                case RecordEntry record:
                    CurrentCell = new RowColumnIndex(rowIndex, columnIndex);
                    if (doubleTap)
                    {
                        CellDoubleTapped?.Invoke(this, new DataGridCellDoubleTappedEventArgs(record.Data));
                    }
                    else
                    {
                        CellTapped?.Invoke(this, new DataGridCellTappedEventArgs(record.Data));
                    }

                    break;
            }
        }

        /// <summary>Raises QueryUnboundRow for a cell of an unbound row and returns its arguments, whose Value the handlers set.</summary>
        public DataGridUnboundRowEventArgs RaiseQueryUnboundRow(DataGridUnboundRow row, DataGridUnboundActions action, object? value, DataGridColumn column, string? cellType, RowColumnIndex rowColumnIndex)
        {
            var args = new DataGridUnboundRowEventArgs(row, action, value, column, cellType, rowColumnIndex);
            QueryUnboundRow?.Invoke(this, args);
            return args;
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var grid = (SfDataGrid)bindable;
            if (oldValue is INotifyCollectionChanged oldItems)
            {
                oldItems.CollectionChanged -= grid.OnItemsChanged;
            }

            if (newValue is INotifyCollectionChanged newItems)
            {
                newItems.CollectionChanged += grid.OnItemsChanged;
            }

            grid.Refresh();
        }

        private void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            Refresh();
        }

        private void OnColumnsChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (DataGridColumn column in e.OldItems ?? Array.Empty<DataGridColumn>())
            {
                column.PropertyChanged -= OnColumnPropertyChanged;
            }

            foreach (DataGridColumn column in e.NewItems ?? Array.Empty<DataGridColumn>())
            {
                column.PropertyChanged += OnColumnPropertyChanged;
            }

            // Columns generated while the grid refreshes: Refresh builds the rows once at its end.
            if (!refreshing)
            {
                BuildRows();
            }
        }

        private void OnColumnPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            BuildRows();
        }

        private void SetAndBuildRows<T>(ref T field, T value)
        {
            field = value;
            BuildRows();
        }

        // Columns generated for earlier items are replaced; a property that a column maps already gets none.
        private void GenerateColumns(IEnumerable? items)
        {
            generatedColumns.ForEach(column => Columns.Remove(column));
            generatedColumns.Clear();
            var first = items?.Cast<object>().FirstOrDefault();
            if (first == null)
            {
                return;
            }

            foreach (var property in first.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(property => property.GetIndexParameters().Length == 0))
            {
                if (Columns[property.Name] != null)
                {
                    continue;
                }

                var args = new DataGridAutoGeneratingColumnEventArgs(new DataGridTextColumn { MappingName = property.Name, HeaderText = property.Name });
                AutoGeneratingColumn?.Invoke(this, args);
                if (!args.Cancel)
                {
                    generatedColumns.Add(args.Column);
                    Columns.Add(args.Column);
                }
            }
        }

        private void BuildRows()
        {
            rowsLayout.Children.Clear();
            rowItems.Clear();
            shownColumns = Columns.Where(column => column.Visible).ToList();
            rowsLayout.Background = DefaultStyle.RowBackground;
            AddRow(CreateHeaderRow(), null, HeaderRowHeight);
            if (View == null)
            {
                return;
            }

            AddTableSummaries(SummaryRowPosition.Top);
            if (View.Groups == null)
            {
                foreach (var record in View.Records)
                {
                    AddRow(CreateRecordRow(record.Data), record, RowHeight);
                }
            }
            else
            {
                View.Groups.ForEach(AddGroup);
            }

            AddTableSummaries(SummaryRowPosition.Bottom);
        }

        private void AddGroup(Group group)
        {
            AddRow(CreateCaptionRow(group), group, RowHeight);
            if (!group.IsExpanded)
            {
                return;
            }

            if (group.Groups != null)
            {
                group.Groups.ForEach(AddGroup);
            }
            else
            {
                foreach (var record in group.Records!)
                {
                    AddRow(CreateRecordRow(record.Data), record, RowHeight);
                }
            }
        }

        private void AddTableSummaries(SummaryRowPosition position)
        {
            foreach (var summary in View!.Records.TableSummaries.Where(summary => ((DataGridTableSummaryRow)summary.SummaryRow).Position == position))
            {
                AddRow(CreateSummaryRow(summary), null, RowHeight);
            }
        }

        private void AddRow(View row, object? item, double height)
        {
            int rowIndex = rowsLayout.Children.Count;
            rowsLayout.Add(row);
            rowItems.Add(item);
            var args = new DataGridQueryRowHeightEventArgs(rowIndex, height, GetIntrinsicRowHeight);
            QueryRowHeight?.Invoke(this, args);
            row.HeightRequest = args.Handled ? args.Height : height;
        }

        private double GetIntrinsicRowHeight(int rowIndex)
        {
            var row = (IView)rowsLayout.Children[rowIndex];
            double measured = row.Measure(Width > 0 ? Width : double.PositiveInfinity, double.PositiveInfinity).Height;
            return Math.Max(measured, rowIndex == 0 ? HeaderRowHeight : RowHeight);
        }

        private Grid CreateHeaderRow()
        {
            var row = new Grid { Background = DefaultStyle.HeaderRowBackground, ColumnDefinitions = CreateColumnDefinitions() };
            for (int index = 0; index < shownColumns.Count; index++)
            {
                var column = shownColumns[index];
                var cell = new DataGridHeaderCell(column, DefaultStyle.HeaderRowTextColor);
                if (column.HeaderStyle != null)
                {
                    cell.Style = column.HeaderStyle;
                }

                row.Add(cell, index);
            }

            return row;
        }

        private DataGridRow CreateRecordRow(object item)
        {
            int rowIndex = rowsLayout.Children.Count;
            var row = new DataGridRow(item) { ColumnDefinitions = CreateColumnDefinitions() };
            for (int index = 0; index < shownColumns.Count; index++)
            {
                var column = shownColumns[index];
                var cell = new DataGridCell(column, rowIndex, Columns.IndexOf(column), column.CreateCellContent(this, item), DefaultStyle.RowTextColor);
                if (column.CellStyle != null)
                {
                    cell.Style = column.CellStyle;
                }

                int columnIndex = index;
                cell.GestureRecognizers.Add(CreateTap(1, () => TapRow(rowIndex, columnIndex)));
                cell.GestureRecognizers.Add(CreateTap(2, () => TapRow(rowIndex, columnIndex, true)));
                row.Add(cell, index);
            }

            return row;
        }

        private Grid CreateCaptionRow(Group group)
        {
            string text;
            if (CaptionSummaryRow != null)
            {
                text = SummaryCreator.GetSummaryDisplayTextForRow(group.SummaryDetails!, View!);
            }
            else
            {
                string property = View!.GroupDescriptions[group.Level - 1].PropertyName;
                var column = Columns[property];
                text = group.GetGroupCaptionText(group, GroupCaptionTextFormat ?? "{ColumnName} : {Key} - {ItemsCount} Items", column == null ? property : column.HeaderText ?? column.MappingName);
            }

            var row = new Grid { Background = DefaultStyle.CaptionSummaryRowBackground };
            row.Add(new Label { Text = text, TextColor = DefaultStyle.CaptionSummaryRowTextColor, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(GroupIndent * group.Level, 0, 0, 0) });
            int rowIndex = rowsLayout.Children.Count;
            row.GestureRecognizers.Add(CreateTap(1, () => TapRow(rowIndex)));
            return row;
        }

        private Grid CreateSummaryRow(SummaryRecordEntry summary)
        {
            var row = new Grid { Background = DefaultStyle.TableSummaryRowBackground, ColumnDefinitions = CreateColumnDefinitions() };
            if (summary.SummaryRow.ShowSummaryInRow)
            {
                var label = new Label { Text = SummaryCreator.GetSummaryDisplayTextForRow(summary, View!), VerticalTextAlignment = TextAlignment.Center };
                row.Add(label);
                Grid.SetColumnSpan(label, Math.Max(1, shownColumns.Count));
                return row;
            }

            for (int index = 0; index < shownColumns.Count; index++)
            {
                row.Add(new Label { Text = SummaryCreator.GetSummaryDisplayText(summary, shownColumns[index].MappingName, View!), VerticalTextAlignment = TextAlignment.Center }, index);
            }

            return row;
        }

        private ColumnDefinitionCollection CreateColumnDefinitions()
        {
            var definitions = new ColumnDefinitionCollection();
            for (int index = 0; index < shownColumns.Count; index++)
            {
                double width = shownColumns[index].Width;
                definitions.Add(new ColumnDefinition(width > 0 ? new GridLength(width) : ColumnWidthMode switch
                {
                    ColumnWidthMode.Fill => GridLength.Star,
                    ColumnWidthMode.Auto => GridLength.Auto,
                    ColumnWidthMode.AutoLastColumnFill => index == shownColumns.Count - 1 ? GridLength.Star : GridLength.Auto,
                    _ => new GridLength(DefaultColumnWidth),
                }));
            }

            return definitions;
        }

        private static TapGestureRecognizer CreateTap(int taps, Action tapped)
        {
            var tap = new TapGestureRecognizer { NumberOfTapsRequired = taps };
            tap.Tapped += (sender, e) => tapped();
            return tap;
        }
    }
}
