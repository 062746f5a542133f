using System;
using System.Globalization;
using SoldeVik.TelroDor.Geoprocessing.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GPUtilities
    {
        // A row value as the text exporter writes it: null (or DBNull) as nothing, dates as "yyyy-MM-dd HH:mm:ss"
        // (the exporter drops a midnight time), anything else as invariant text.
        public static object ToText(GPField field, object value) => value switch
        {
            null or DBNull => null,
            DateTime time => time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
            _ => Convert.ToString(value, CultureInfo.InvariantCulture)
        };
    }
}
