using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal static class KmlTimeFormatter
    {
        // A time value as KML writes it (xsd:dateTime, UTC); text is kept as given, null or DBNull gives null.
        public static string Format(object value) => value switch
        {
            null or DBNull => null,
            DateTime time => time.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture),
            DateTimeOffset time => time.UtcDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture),
            _ => Convert.ToString(value, CultureInfo.InvariantCulture)
        };
    }
}
