using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder058
    {
        public static CultureInfo tjk() => CultureInfo.InvariantCulture;
    }
}
