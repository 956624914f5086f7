/*
 * Static helpers for exporting an SfDataGrid to Excel or PDF. They pick unbound rows by position,
 * read an image's resource path by reflection, convert MAUI colors to Excel and PDF colors, build
 * group caption and group summary text, map .NET format strings to Excel number formats, and find
 * column positions. The methods share no state and read what they need from the grid or their
 * arguments. Several are extension methods on SfDataGrid or Color so exporters can call them
 * inline.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Syncfusion.Drawing;
using Syncfusion.Maui.Data;
using Syncfusion.Pdf.Graphics;
using Syncfusion.XlsIO;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataGrid.Exporting
{
    internal static class ExportingHelper
    {
        /// <summary>
        /// Maps the requested position and the belowSummary flag to one stored position. Top and
        /// false give FixedTop, Top and true give Top, and Bottom and true give FixedBottom. Every
        /// other case, including Bottom and false, gives Bottom. The result is a lazy Where query,
        /// so it reflects UnboundRows at the time it is enumerated.
        /// </summary>
        internal static IEnumerable<DataGridUnboundRow>? GetUnboundRows(this SfDataGrid dataGrid, DataGridUnboundRowPosition position, bool belowSummary)
        {
            if (position == DataGridUnboundRowPosition.Top && !belowSummary)
            {
                return dataGrid.UnboundRows.Where(row => row.Position == DataGridUnboundRowPosition.FixedTop);
            }
            else if (position == DataGridUnboundRowPosition.Top && belowSummary)
            {
                return dataGrid.UnboundRows.Where(row => row.Position == DataGridUnboundRowPosition.Top);
            }
            else if (position == DataGridUnboundRowPosition.Bottom && belowSummary)
            {
                return dataGrid.UnboundRows.Where(row => row.Position == DataGridUnboundRowPosition.FixedBottom);
            }

            return dataGrid.UnboundRows.Where(row => row.Position == DataGridUnboundRowPosition.Bottom);
        }

        /// <summary>
        /// Only a null imageSource returns null. Otherwise the path comes from two private fields
        /// read by reflection.
        /// </summary>
        internal static string? GetImagePath(StreamImageSource? imageSource)
        {
            if (imageSource == null)
                return null;

            // First the private "stream" field is read from the target of the Stream delegate and
            // treated as another delegate. Then that delegate's target is asked for a "resource"
            // field, and its ToString is the path. If either field is absent, the null-forgiving
            // dereferences throw a NullReferenceException instead of returning null.
            var fieldInfo = imageSource.Stream.Target!.GetType().GetRuntimeField("stream");
            var stream = fieldInfo?.GetValue(imageSource.Stream.Target);
            var target = stream as Delegate;
            var data = target!.Target!.GetType().GetRuntimeField("resource")!.GetValue(target.Target);
            var path = data!.ToString();

            return path;
        }

        /// <summary>
        /// MAUI color channels are floats from 0 to 1. Each is multiplied by 255 and truncated, so
        /// a red of 0.5 becomes 127. Alpha is kept.
        /// </summary>
        internal static Syncfusion.Drawing.Color ConvertToExcelColor(this Microsoft.Maui.Graphics.Color color)
        {
            // Transparent is matched by equality first and mapped to the Excel transparent color,
            // not built from its channels.
            if (color.Equals(Colors.Transparent))
            {
                return Syncfusion.Drawing.Color.Transparent;
            }
            return Syncfusion.Drawing.Color.FromArgb((int)(color.Alpha * 255), (int)(color.Red * 255), (int)(color.Green * 255), (int)(color.Blue * 255));
        }

        internal static PdfBrush ConvertToPdfColor(this Microsoft.Maui.Graphics.Color color)
        {
            if (color.Equals(Colors.Transparent))
            {
                return new PdfSolidBrush(Syncfusion.Drawing.Color.Transparent);
            }
            // PdfColor is built from red, green and blue only, so alpha is dropped here. A
            // half-transparent color is exported as opaque.
            return new PdfSolidBrush(new PdfColor((byte)(color.Red * 255), (byte)(color.Green * 255), (byte)(color.Blue * 255)));
        }

        internal static string GetGroupCaptionSummaryText(SfDataGrid dataGrid, Group groupRecord, ISummaryColumn? summaryColumn = null)
        {
            object? value;
            // With no CaptionSummaryRow, the text is the formatted group caption. With
            // ShowSummaryInRow, it is one text for the whole row. Otherwise it is the text for the
            // single column named by summaryColumn, which must then be non-null with a
            // MappingName.
            if (dataGrid.CaptionSummaryRow == null)
            {
                value = GetCaptionSummaryRowDetails(dataGrid, groupRecord);
            }
            else if (dataGrid.CaptionSummaryRow.ShowSummaryInRow)
            {
                value = SummaryCreator.GetSummaryDisplayTextForRow(groupRecord.SummaryDetails!, dataGrid.View);
            }
            else
            {
                value = SummaryCreator.GetSummaryDisplayText(groupRecord.SummaryDetails!, summaryColumn!.MappingName!, dataGrid.View);
            }

            // A null summary value becomes an empty string, so callers always get a string.
            return value?.ToString() ?? string.Empty;
        }

        internal static string GetCaptionSummaryRowDetails(SfDataGrid dataGrid, Group record)
        {
            string captionText = string.Empty;

            // Group levels start at 1, so Level - 1 selects the group description for that nesting
            // depth. A level-2 group uses the second description.
            var captionSummaryData = dataGrid.View.GroupDescriptions[record.Level - 1];
            string defaultFormat = "{ColumnName} : {Key} - {ItemsCount} Items";

            // The grid's GroupCaptionTextFormat wins when set. Otherwise the default placeholder
            // format is passed to GetGroupCaptionText for expansion.
            var textFormat = dataGrid.GroupCaptionTextFormat ?? defaultFormat;

            var column = dataGrid.Columns.FirstOrDefault(col => col.MappingName == captionSummaryData.PropertyName);

            // The caption shows the column's header text when a column maps the grouped property.
            // Otherwise it shows the raw property name.
            var groupByColumnName = (column != null) ? column.HeaderText : captionSummaryData.PropertyName;
            captionText = dataGrid.View.TopLevelGroup!.GetGroupCaptionText(record, textFormat,
                groupByColumnName);

            return captionText;
        }

        /// <summary>
        /// returns summary text
        /// </summary>
        internal static string GetGroupSummaryText(SfDataGrid dataGrid, Group groupSummary, ICollectionViewAdv collectionView, int groupsSummaryRowsCount)
        {
            var description = string.Empty;
            // groupsSummaryRowsCount is used as an index into the group's summary list, picking
            // one summary row. Details is cast with as and then forced non-null. If Details is not
            // a GroupRecordEntry, this throws a NullReferenceException.
            var groupSummaryDetails = (groupSummary.Details as GroupRecordEntry)!.Summaries[groupsSummaryRowsCount];
            return description = SummaryCreator.GetSummaryDisplayTextForRow(groupSummaryDetails!, collectionView);
        }

        internal static int GetColumnIndex(DataGridColumn column, IEnumerable<DataGridColumn> gridColumns)
        {
            // The position is taken within the gridColumns sequence passed in, which may differ
            // from the grid's own Columns order.
            return gridColumns.IndexOf(column);
        }

        internal static string GetExcelNumberFormat(object cellvalue, string formatString)
        {
            var excelformat = string.Empty;
            // Only double and int values get a numeric format. Any other numeric type, such as
            // decimal or float, gets the empty string unless it is a DateTime.
            if ((cellvalue is double) || cellvalue is int)
            {
                var numfmt = CultureInfo.CurrentCulture.NumberFormat;
                // The string is upper-cased, so "n2" matches "N2". This happens only in the
                // numeric branch, so the DateTime switch below still sees the original case, where
                // "d" and "D" differ.
                formatString = formatString.ToUpper();
                switch (formatString)
                {
                    case "C":
                    case "C2":
                        // The currency symbol goes inside [$...] so Excel shows it as literal
                        // text. With a "$" culture, "C2" gives "[$$]0.00".
                        excelformat = "[$" + numfmt.CurrencySymbol + "]" + "0.00";
                        break;
                    case "C0":
                        excelformat = "[$" + numfmt.CurrencySymbol + "]" + "0";
                        break;
                    case "C1":
                        excelformat = "[$" + numfmt.CurrencySymbol + "]" + "0.0";
                        break;
                    case "C3":
                        excelformat = "[$" + numfmt.CurrencySymbol + "]" + "0.000";
                        break;
                    case "C4":
                        excelformat = "[$" + numfmt.CurrencySymbol + "]" + "0.0000";
                        break;
                    case "E":
                    case "E4":
                        excelformat = "0.0000E+00";
                        break;
                    case "E0":
                        excelformat = "0E+00";
                        break;
                    case "E1":
                        excelformat = "0.0E+00";
                        break;
                    case "E2":
                        excelformat = "0.00E+00";
                        break;
                    case "E3":
                        excelformat = "0.000E+00";
                        break;
                    case "F":
                    case "F2":
                        excelformat = "0.00";
                        break;
                    case "F0":
                        excelformat = "0";
                        break;
                    case "F1":
                        excelformat = "0.0";
                        break;
                    case "F3":
                        excelformat = "0.000";
                        break;
                    case "F4":
                        excelformat = "0.0000";
                        break;
                    case "N":
                    case "N2":
                        // The "#,#" prefix adds group separators. "N3" gives "#,#0.000".
                        excelformat = "#,#0.00";
                        break;
                    case "N0":
                        excelformat = "#,#0";
                        break;
                    case "N1":
                        excelformat = "#,#0.0";
                        break;
                    case "N3":
                        excelformat = "#,#0.000";
                        break;
                    case "N4":
                        excelformat = "#,#0.0000";
                        break;
                    case "P":
                    case "P2":
                        // The percent symbol is appended in [$...] after the digit pattern, so
                        // "P1" gives "0.0" followed by the bracketed symbol.
                        excelformat = "0.00" + "[$" + numfmt.PercentSymbol + "]";
                        break;
                    case "P0":
                        excelformat = "0" + "[$" + numfmt.PercentSymbol + "]";
                        break;
                    case "P1":
                        excelformat = "0.0" + "[$" + numfmt.PercentSymbol + "]";
                        break;
                    case "P3":
                        excelformat = "0.000" + "[$" + numfmt.PercentSymbol + "]";
                        break;
                    case "P4":
                        excelformat = "0.0000" + "[$" + numfmt.PercentSymbol + "]";
                        break;
                    default:
                        // Any unrecognized numeric format, including a precision above 4 such as
                        // "F5", falls back to one decimal place.
                        excelformat = "0.0";
                        break;
                }
            }

            if (cellvalue is DateTime)
            {
                var datetimefmt = CultureInfo.CurrentCulture.DateTimeFormat;
                // Some specifiers reuse the current culture's .NET patterns as they are. Others
                // ("f", "g", "G", "R") use fixed Excel patterns, and "f" and "R" also carry a
                // locale prefix. An unrecognized specifier uses FullDateTimePattern.
                switch (formatString)
                {
                    case "d":
                        excelformat = datetimefmt.ShortDatePattern;
                        break;
                    case "D":
                        excelformat = datetimefmt.LongDatePattern;
                        break;
                    case "f":
                        excelformat = "[$-409]" + "dd mmmm yyyy h:mm" + ";@";
                        break;
                    case "F":
                        excelformat = datetimefmt.FullDateTimePattern;
                        break;
                    case "g":
                        excelformat = "dd-mm-yyyy h:mm";
                        break;
                    case "o":
                        excelformat = datetimefmt.SortableDateTimePattern;
                        break;
                    case "G":
                        excelformat = "dd-mm-yyyy h:mm:ss";
                        break;
                    case "M":
                        excelformat = datetimefmt.MonthDayPattern;
                        break;
                    case "R":
                        excelformat = "[$-409]" + "ddd, dd mmmm yyyy h:mm:ss" + ";@";
                        break;
                    case "t":
                        excelformat = datetimefmt.ShortTimePattern;
                        break;
                    case "T":
                        excelformat = datetimefmt.LongTimePattern;
                        break;
                    case "u":
                        excelformat = datetimefmt.UniversalSortableDateTimePattern;
                        break;
                    case "Y":
                        excelformat = datetimefmt.YearMonthPattern;
                        break;
                    default:
                        excelformat = datetimefmt.FullDateTimePattern;
                        break;
                }
            }
            // Values that are neither int, double nor DateTime return the empty string.
            return excelformat;
        }

        internal static int ResolveSummaryColumnIndex(this SfDataGrid dataGrid, string columnName, List<string> excludeColumns)
        {
            // An excluded summary column has no cell in the export, so -1 is returned.
            if (excludeColumns.Contains(columnName))
            {
                return -1;
            }
            else
            {
                // The index counts only non-excluded columns, because excluded columns take no
                // slot in the sheet. With columns A, B and C and B excluded, C resolves to 1. An
                // unknown name gives -1, and a duplicated mapping name resolves to its first
                // occurrence.
                var propertyNames = dataGrid.Columns
                .Where(column => !excludeColumns.Contains(column.MappingName!))
                .Select(column => column.MappingName!);
                return propertyNames.ToList().IndexOf(columnName);
            }


        }
    }
}
