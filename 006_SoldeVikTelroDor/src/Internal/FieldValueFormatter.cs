using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldValueFormatter
    {
        // An attribute value as the renderer's unique values are written: invariant culture text.
        public static string Format(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
