using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A worksheet cell's value (a number, a date, a text in Excel's culture or the invariant one) turned into a field's type, as Edit in Excel
    /// writes the edited cells back into the table's rows. A value that doesn't convert gives false.
    /// </summary>
    internal static class ExcelValueConversions
    {
        private static bool TryToDoubleCore(object value, ExcelExportHelper.ComInvoker invoker, out double result)
        {
            result = 0;
            switch (value)
            {
                case null:
                case DBNull:
                    return false;
                case string text:
                    return double.TryParse(text, NumberStyles.Any, invoker?.Culture ?? CultureInfo.CurrentCulture, out result)
                        || double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
                case DateTime date:
                    result = date.ToOADate();
                    return true;
                case IConvertible convertible:
                    try
                    {
                        result = convertible.ToDouble(CultureInfo.InvariantCulture);
                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                default:
                    return false;
            }
        }

        public static bool TryToDouble(this object value, ExcelExportHelper.ComInvoker invoker, out double result) => TryToDoubleCore(value, invoker, out result);

        public static bool TryToSingle(this object value, ExcelExportHelper.ComInvoker invoker, out float result)
        {
            bool ok = TryToDoubleCore(value, invoker, out double d) && d >= float.MinValue && d <= float.MaxValue;
            result = ok ? (float)d : 0;
            return ok;
        }

        public static bool TryToInt16(this object value, ExcelExportHelper.ComInvoker invoker, out short result)
        {
            bool ok = TryToDoubleCore(value, invoker, out double d) && d == Math.Floor(d) && d >= short.MinValue && d <= short.MaxValue;
            result = ok ? (short)d : (short)0;
            return ok;
        }

        public static bool TryToInt32(this object value, ExcelExportHelper.ComInvoker invoker, out int result)
        {
            bool ok = TryToDoubleCore(value, invoker, out double d) && d == Math.Floor(d) && d >= int.MinValue && d <= int.MaxValue;
            result = ok ? (int)d : 0;
            return ok;
        }

        public static bool TryToInt64(this object value, ExcelExportHelper.ComInvoker invoker, out long result)
        {
            if (value is string text && long.TryParse(text, NumberStyles.Integer, invoker?.Culture ?? CultureInfo.CurrentCulture, out result))
                return true;
            bool ok = TryToDoubleCore(value, invoker, out double d) && d == Math.Floor(d) && d >= long.MinValue && d <= long.MaxValue;
            result = ok ? (long)d : 0;
            return ok;
        }

        public static string TryToString(this object value, ExcelExportHelper.ComInvoker invoker) => value switch
        {
            null or DBNull => null,
            IFormattable formattable => formattable.ToString(null, invoker?.Culture ?? CultureInfo.CurrentCulture),
            _ => value.ToString(),
        };

        // A date cell holds the day number (OLE automation date); a text is read in Excel's culture.
        public static bool TryToDateTime(this object value, ExcelExportHelper.ComInvoker invoker, out DateTime result)
        {
            result = default;
            switch (value)
            {
                case DateTime date:
                    result = date;
                    return true;
                case string text:
                    return DateTime.TryParse(text, invoker?.Culture ?? CultureInfo.CurrentCulture, DateTimeStyles.None, out result)
                        || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
                default:
                    if (!TryToDoubleCore(value, invoker, out double days))
                        return false;
                    try
                    {
                        result = DateTime.FromOADate(days);
                        return true;
                    }
                    catch (ArgumentException)
                    {
                        return false;
                    }
            }
        }

        public static bool TryToDateOnly(this object value, ExcelExportHelper.ComInvoker invoker, out DateOnly result)
        {
            bool ok = TryToDateTime(value, invoker, out DateTime date);
            result = ok ? DateOnly.FromDateTime(date) : default;
            return ok;
        }

        public static bool TryToTimeOnly(this object value, ExcelExportHelper.ComInvoker invoker, out TimeOnly result)
        {
            bool ok = TryToDateTime(value, invoker, out DateTime date);
            result = ok ? TimeOnly.FromDateTime(date) : default;
            return ok;
        }

        // The time read, at the offset the row's value had.
        public static bool TryToDateTimeOffset(this object value, ExcelExportHelper.ComInvoker invoker, TimeSpan offset, out DateTimeOffset result)
        {
            bool ok = TryToDateTime(value, invoker, out DateTime date);
            result = ok ? new DateTimeOffset(DateTime.SpecifyKind(date, DateTimeKind.Unspecified), offset) : default;
            return ok;
        }
    }
}
