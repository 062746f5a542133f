using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class StringProcessor
    {
        public static string niz(object value, IFormatProvider provider) => Convert.ToString(value, provider);
    }
}
