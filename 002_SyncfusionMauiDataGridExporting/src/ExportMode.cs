namespace Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    ///  Represents the cell value exporting mode.
    /// </summary>
    public enum ExportMode
    {
        /// <summary>
        /// Indicates the cell value exporting mode as text 
        /// </summary>
        Text,

        /// <summary>
        /// Indicates the cell value exporting mode as value 
        /// </summary>
        Value
    }
}
