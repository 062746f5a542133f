using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

internal static class CultureGetter
{
    public static CultureInfo GetCulture(LanguageConfig config) => config.ActiveLanguage;
}
