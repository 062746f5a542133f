using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Geoprocessing
{
    internal static class Time
    {
        // A time of day as the fraction of a day that the workbook reads.
        public static string ToOADate(ref TimeOnly time) => time.ToTimeSpan().TotalDays.ToString(CultureInfo.InvariantCulture);
    }
}
