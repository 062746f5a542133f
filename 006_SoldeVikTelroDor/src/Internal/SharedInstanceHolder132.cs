using System.Globalization;
using System.Resources;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder132
    {
        public static string tpc(ResourceManager resourceManager, string name, CultureInfo culture) => resourceManager.GetString(name, culture);
    }
}
