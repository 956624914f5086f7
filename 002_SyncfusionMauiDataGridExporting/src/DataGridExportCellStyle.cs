using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.DataGrid.Exporting
{
    /// <summary>
    /// Represents a type that holds the style information of Excel cell.
    /// </summary>
    public class DataGridExportCellStyle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridExportCellStyle"/> class.
        /// </summary>
        public DataGridExportCellStyle()
        {
            // Both constructors create a FontInfo, so callers can set font fields without a null
            // check. The colors stay null here unless they are set.
            FontInfo = new DataGridExportFontInfo();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridExportCellStyle"/> class.
        /// </summary>
        /// <param name="backgroundColor">The background color of cell.</param>
        /// <param name="textColor">The font color of cell.</param>
        public DataGridExportCellStyle(Color backgroundColor, Color textColor)
        {
            BackgroundColor = backgroundColor;
            // BorderColor is not set by either constructor and stays null until it is assigned.
            TextColor = textColor;
            FontInfo = new DataGridExportFontInfo();
        }

        /// <summary>
        /// Gets or sets the background of the cell.
        /// </summary>
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the font color of the cell.
        /// </summary>
        public Color TextColor { get; set; }

        /// <summary>
        /// Gets or sets the border color of the cell.
        /// </summary>
        public Color BorderColor { get; set; }

        /// <summary>
        /// Gets or sets the the font information of the cell.
        /// </summary>
        public DataGridExportFontInfo FontInfo { get; set; }
    }
    }
