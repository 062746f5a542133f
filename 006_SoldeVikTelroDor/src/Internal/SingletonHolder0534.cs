using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0534
    {
        public static double wna(string text, CultureInfo culture) => double.Parse(text, culture);
    }
}
