// Stand-in for the vendor's DataGridRow, DataGridCell and DataGridHeaderCell views (Syncfusion.Maui.DataGrid): only the members this repository calls. Styles target them; their text properties pass on to the cell's label.
namespace Syncfusion.Maui.DataGrid
{
    /// <summary>The row of one item; its binding context is the item.</summary>
    public class DataGridRow : Grid
    {
        internal DataGridRow(object rowData)
        {
            BindingContext = rowData;
        }
    }

    /// <summary>The column a cell belongs to.</summary>
    public class GridDataColumn
    {
        internal GridDataColumn(DataGridColumn column)
        {
            DataGridColumn = column;
        }

        public DataGridColumn DataGridColumn { get; }
    }

    /// <summary>Base of the grid's cells: text properties that a style sets go to the cell's label.</summary>
    public abstract class DataGridTextCell : ContentView
    {
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(DataGridTextCell), Colors.Black, propertyChanged: OnTextPropertyChanged);

        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(DataGridTextCell), FontAttributes.None, propertyChanged: OnTextPropertyChanged);

        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(DataGridTextCell), 14d, propertyChanged: OnTextPropertyChanged);

        public static readonly BindableProperty TextAlignmentProperty = BindableProperty.Create(nameof(TextAlignment), typeof(TextAlignment), typeof(DataGridTextCell), TextAlignment.Start, propertyChanged: OnTextPropertyChanged);

        private readonly Color defaultTextColor;
        private readonly TextAlignment defaultTextAlignment;

        private protected DataGridTextCell(View content, Color defaultTextColor, TextAlignment defaultTextAlignment)
        {
            this.defaultTextColor = defaultTextColor;
            this.defaultTextAlignment = defaultTextAlignment;
            Content = content;
            ApplyText();
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public FontAttributes FontAttributes
        {
            get => (FontAttributes)GetValue(FontAttributesProperty);
            set => SetValue(FontAttributesProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public TextAlignment TextAlignment
        {
            get => (TextAlignment)GetValue(TextAlignmentProperty);
            set => SetValue(TextAlignmentProperty, value);
        }

        private static void OnTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((DataGridTextCell)bindable).ApplyText();
        }

        // Unset colour and alignment come from the grid's style and the column.
        private void ApplyText()
        {
            if (Content is Label label)
            {
                label.TextColor = IsSet(TextColorProperty) ? TextColor : defaultTextColor;
                label.FontAttributes = FontAttributes;
                label.FontSize = FontSize;
                label.HorizontalTextAlignment = IsSet(TextAlignmentProperty) ? TextAlignment : defaultTextAlignment;
                label.VerticalTextAlignment = TextAlignment.Center;
            }
        }
    }

    /// <summary>A cell of an item's row.</summary>
    public class DataGridCell : DataGridTextCell
    {
        internal DataGridCell(DataGridColumn column, int rowIndex, int columnIndex, View content, Color textColor)
            : base(content, textColor, column.CellTextAlignment)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
            DataColumn = new GridDataColumn(column);
            content.Margin = column.CellPadding;
        }

        public int RowIndex { get; }

        /// <summary>Index of the cell's column in the grid's columns.</summary>
        public int ColumnIndex { get; }

        public GridDataColumn DataColumn { get; }
    }

    /// <summary>The header cell of a column: its header template, or its header text.</summary>
    public class DataGridHeaderCell : DataGridTextCell
    {
        internal DataGridHeaderCell(DataGridColumn column, Color textColor)
            : base(column.HeaderTemplate?.CreateContent() as View ?? new Label { Text = column.HeaderText ?? column.MappingName }, textColor, column.HeaderTextAlignment)
        {
            Content.Margin = column.HeaderPadding;
        }
    }
}
