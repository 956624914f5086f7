// Stand-in for the vendor's DataGridStyle (Syncfusion.Maui.DataGrid): only the members this repository calls.
namespace Syncfusion.Maui.DataGrid
{
    /// <summary>Colours of the grid's rows and lines.</summary>
    public class DataGridStyle
    {
        public Brush RowBackground { get; set; } = new SolidColorBrush(Colors.White);

        public Color RowTextColor { get; set; } = Colors.Black;

        public Brush HeaderRowBackground { get; set; } = new SolidColorBrush(Colors.WhiteSmoke);

        public Color HeaderRowTextColor { get; set; } = Colors.Black;

        public Brush StackedHeaderRowBackground { get; set; } = new SolidColorBrush(Colors.WhiteSmoke);

        public Color StackedHeaderRowTextColor { get; set; } = Colors.Black;

        public Brush CaptionSummaryRowBackground { get; set; } = new SolidColorBrush(Colors.Gainsboro);

        public Color CaptionSummaryRowTextColor { get; set; } = Colors.Black;

        public Brush GroupSummaryRowBackground { get; set; } = new SolidColorBrush(Colors.WhiteSmoke);

        public Color GroupSummaryRowTextColor { get; set; } = Colors.Black;

        public Brush TableSummaryRowBackground { get; set; } = new SolidColorBrush(Colors.WhiteSmoke);

        public Brush UnboundRowBackground { get; set; } = new SolidColorBrush(Colors.White);

        public Color UnboundRowTextColor { get; set; } = Colors.Black;

        public Color GridLineColor { get; set; } = Colors.LightGray;
    }
}
