// Stand-in for the vendor's DataGridColumn, its column kinds and ColumnCollection (Syncfusion.Maui.DataGrid): only the members this repository calls.
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Syncfusion.Maui.DataGrid.Helper;

namespace Syncfusion.Maui.DataGrid
{
    /// <summary>A column of the grid, bound to a property of the items by <see cref="MappingName"/>.</summary>
    public abstract class DataGridColumn : BindableObject
    {
        private string mappingName = string.Empty;
        private string? headerText;
        private double width = double.NaN;
        private bool visible = true;

        /// <summary>Dotted property path of the items.</summary>
        public string MappingName
        {
            get => mappingName;
            set => Set(ref mappingName, value);
        }

        /// <summary>Header text; null shows the mapping name.</summary>
        public string? HeaderText
        {
            get => headerText;
            set => Set(ref headerText, value);
        }

        public TextAlignment HeaderTextAlignment { get; set; }

        public TextAlignment CellTextAlignment { get; set; }

        /// <summary>Width in device units; a value that is not positive leaves it to <see cref="SfDataGrid.ColumnWidthMode"/>.</summary>
        public double Width
        {
            get => width;
            set => Set(ref width, value);
        }

        /// <summary>The width the column is given, or NaN when the grid decides it.</summary>
        public double ActualWidth => Width > 0 ? Width : double.NaN;

        public bool Visible
        {
            get => visible;
            set => Set(ref visible, value);
        }

        /// <summary>.NET format of the cell values, e.g. "N2".</summary>
        public string? Format { get; set; }

        public string? CellType { get; set; }

        /// <summary>Content of the header cell instead of its text.</summary>
        public DataTemplate? HeaderTemplate { get; set; }

        /// <summary>Style of the header cell; its target type is <see cref="DataGridHeaderCell"/>.</summary>
        public Style? HeaderStyle { get; set; }

        /// <summary>Style of the column's cells; its target type is <see cref="DataGridCell"/>.</summary>
        public Style? CellStyle { get; set; }

        public Thickness CellPadding { get; set; }

        public Thickness HeaderPadding { get; set; }

        /// <summary>The value formatted with <see cref="Format"/> when it can be.</summary>
        public object? GetFormattedValue(object? value)
        {
            return Format != null && value is IFormattable formattable ? formattable.ToString(Format, CultureInfo.CurrentCulture) : value;
        }

        /// <summary>The view shown in the cell of this column for the item (the cell's binding context).</summary>
        internal virtual View CreateCellContent(SfDataGrid grid, object item)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, new Binding(MappingName, stringFormat: Format == null ? null : "{0:" + Format + "}"));
            return label;
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
        }
    }

    public class DataGridTextColumn : DataGridColumn
    {
        /// <summary>Binding of the cell text; without one the cell shows the mapped property.</summary>
        public BindingBase? DisplayBinding { get; set; }

        internal override View CreateCellContent(SfDataGrid grid, object item)
        {
            if (DisplayBinding == null)
            {
                return base.CreateCellContent(grid, item);
            }

            // A binding serves one target, so each cell gets its own copy.
            var label = new Label();
            label.SetBinding(Label.TextProperty, DisplayBinding is Binding binding
                ? new Binding(binding.Path, binding.Mode, binding.Converter, binding.ConverterParameter, binding.StringFormat, binding.Source)
                : DisplayBinding);
            return label;
        }
    }

    public class DataGridTemplateColumn : DataGridColumn
    {
        /// <summary>Content of each cell; its binding context is the row's item.</summary>
        public DataTemplate? CellTemplate { get; set; }

        public DataReflectionMode GroupMode { get; set; }

        internal override View CreateCellContent(SfDataGrid grid, object item)
        {
            return CellTemplate?.CreateContent() as View ?? new ContentView();
        }
    }

    public class DataGridCheckBoxColumn : DataGridColumn
    {
        internal override View CreateCellContent(SfDataGrid grid, object item)
        {
            var box = new CheckBox { IsEnabled = false };
            box.SetBinding(CheckBox.IsCheckedProperty, MappingName);
            return box;
        }
    }

    public class DataGridImageColumn : DataGridColumn
    {
        internal override View CreateCellContent(SfDataGrid grid, object item)
        {
            var image = new Image();
            image.SetBinding(Image.SourceProperty, MappingName);
            return image;
        }
    }

    /// <summary>A column whose value is not a property of the items.</summary>
    public class DataGridUnboundColumn : DataGridColumn
    {
        /// <summary>Text in which each {Property} is replaced by that property of the item.</summary>
        public string? Expression { get; set; }

        internal override View CreateCellContent(SfDataGrid grid, object item)
        {
            return new Label { Text = Convert.ToString(GetFormattedValue(SfDataGridHelpers.GetUnboundCellValue(grid, this, item))) };
        }
    }

    public class ColumnCollection : ObservableCollection<DataGridColumn>
    {
        /// <summary>The column with the mapping name, or null.</summary>
        public DataGridColumn? this[string mappingName] => this.FirstOrDefault(column => column.MappingName == mappingName);
    }
}
