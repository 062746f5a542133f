using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder059
    {
        public static bool tjm(string text, NumberStyles styles, IFormatProvider provider, out int result) => int.TryParse(text, styles, provider, out result);
    }
}
