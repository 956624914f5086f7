namespace  Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    /// Represents the gridline type.
    /// </summary>
    public enum GridLineType
    {
        /// <summary>
        /// Indicatest hat the Horizontal gridline
        /// </summary>
        Horizontal,

        /// <summary>
        /// Indicates that the Vertical gridline
        /// </summary>
        Vertical,

        /// <summary>
        /// Indicates that the Both Vertical and Horizontal gridline
        /// </summary>
        Both,

        /// <summary>
        /// Indicating that the wihout the Both Vertical and Horizontal gridline
        /// </summary>
        None
    }
}
