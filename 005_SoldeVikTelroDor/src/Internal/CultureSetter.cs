using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

internal static class CultureSetter
{
    public static void SetCulture(LanguageConfig config, CultureInfo culture) => config.ActiveLanguage = culture;
}
