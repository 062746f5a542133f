using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Geoprocessing
{
    internal static class DateTime_
    {
        // A date that the workbook can't hold as a day number, written as text in the field's format.
        public static string ToOADateString(DateTime date, string format) => date.ToString(format, CultureInfo.InvariantCulture);
    }
}
