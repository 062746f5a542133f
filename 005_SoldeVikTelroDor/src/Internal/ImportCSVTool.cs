using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ImportCSVTool
    {
        // The workbook's cell formats (WorkbookXmlWriter): 0 the default, 1 the header, 2 the first number format (dates).
        private const int DefaultStyleId = 0;
        private const int DateStyleId = 2;

        /// <summary>
        /// For each field, the function that turns a row value into the style and text of its cell: numbers and dates in the
        /// invariant culture (dates, date-only values and time stamps as the day numbers the workbook reads with the date format, times as the part of a day), null as an empty cell.
        /// </summary>
        public static Func<object, object[], int, (int, string)>[] GetFieldFormatterMap(IFieldDefinition[] fields, bool useDescriptions, LayerFieldSource table)
        {
            var map = new Func<object, object[], int, (int, string)>[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                map[i] = FormatCell;
            }
            return map;
        }

        private static (int, string) FormatCell(object value, object[] row, int index)
        {
            switch (value)
            {
                case null:
                case DBNull:
                    return (DefaultStyleId, string.Empty);
                case DateTime date:
                    return (DateStyleId, date.ToOADate().ToString(CultureInfo.InvariantCulture));
                case DateOnly day:
                    return FormatCell(day.ToDateTime(TimeOnly.MinValue), row, index);
                case DateTimeOffset timestamp:
                    return FormatCell(timestamp.DateTime, row, index);
                case TimeOnly time:
                    return (DateStyleId, time.ToTimeSpan().TotalDays.ToString(CultureInfo.InvariantCulture));
                case IFormattable formattable:
                    return (DefaultStyleId, formattable.ToString(null, CultureInfo.InvariantCulture));
                default:
                    return (DefaultStyleId, value.ToString());
            }
        }
    }
}
