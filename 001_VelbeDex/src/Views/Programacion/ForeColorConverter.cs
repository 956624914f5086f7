/*
 * Picks a cell's text color for a Syncfusion MAUI data grid from its column index, row index and
 * mapped column name, checking rules in a fixed order where the first match wins.
 */
using Syncfusion.Maui.DataGrid;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Globalization;

namespace VelbeDex.Views.Programacion
{
    public class ForeColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var dataGridCell = value as DataGridCell;
            int columnIndex = dataGridCell.ColumnIndex;

            int rowIndex = dataGridCell.RowIndex;
            string policyName = dataGridCell.DataColumn.DataGridColumn.MappingName;

            // Runs before the ShipCountry check, so a first-column cell in rows 1, 4, 7… gets
            // Wheat even if that column maps to ShipCountry.
            if (columnIndex == 0 && rowIndex % 3 == 1)
            {
                return Colors.Wheat;
            }

            if (policyName == "ShipCountry")
            {
                return Colors.White;
            }

            if (columnIndex == 1 && rowIndex % 4 == 0)
            {
                return Colors.Red;
            }

            if (columnIndex == 3 && rowIndex % 6 == 1)
            {
                return Colors.Yellow;
            }

            // Any cell matching no rule, such as column 2, gets Green.
            return Colors.Green;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; colors are never turned back into cells.
            throw new NotSupportedException();
        }
    }
}
