using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder241
    {
        public static CultureInfo pfb() => CultureInfo.InvariantCulture;
    }
}
