using Syncfusion.XlsIO;

namespace Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    /// Represents a type that defines the font style for Excel.
    /// </summary>
    public class DataGridExportFontInfo
    {
        /// <summary>
        /// Represents a boolean value indicating whether the font weight is Bold or not.
        /// </summary>
        private bool bold = false;

        /// <summary>
        /// Represents a boolean value indicating whether the font style is Italic or not.
        /// </summary>
        private bool italic = false;

        /// <summary>
        /// Represents a value indicating the font size of the text.
        /// </summary>
        private double size = 11;

        /// <summary>
        /// Represents a value indicating the underline style of the font.
        /// </summary>
        private ExcelUnderline underline = ExcelUnderline.None;

        /// <summary>
        /// Represents the font name of the Excel cell.
        /// </summary>
        private string? fontName = "Calibri";

        /// <summary>
        /// Gets or sets whether to apply the bold style for the cell text or not.
        /// </summary>
        public bool Bold
        {
            // Defaults to false, as do Italic and Underline, so a new font info applies plain,
            // regular text.
            get { return bold; }
            set { bold = value; }
        }

        /// <summary>
        /// Gets or sets whether to apply the italic style for the cell text or not.
        /// </summary>
        public bool Italic
        {
            get { return italic; }
            set { italic = value; }
        }

        /// <summary>
        /// Gets or sets the font size of the cell text.
        /// </summary>
        public double Size
        {
            // Defaults to 11. No range is enforced, so zero or negative sizes are stored as given.
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Gets or sets the whether to apply the underline style for the cell text or not.
        /// </summary>
        public ExcelUnderline Underline
        {
            get { return underline; }
            set { underline = value; }
        }

        /// <summary>
        /// Gets or sets the font name of the Excel cell.
        /// </summary>
        public string? FontName
        {
            // Defaults to "Calibri". It is nullable, and a null value is stored without
            // substitution.
            get { return fontName; }
            set { fontName = value; }
        }
    }
}
