using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal static class NumberParser
    {
        public static bool rag(string text, NumberStyles style, System.IFormatProvider provider, ref double result) => double.TryParse(text, style, provider, out result);
    }
}
