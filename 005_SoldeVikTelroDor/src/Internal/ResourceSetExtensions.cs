using System.Globalization;
using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The culture a language falls back to when the part holds no resources of its own for it.
/// </summary>
internal static class ResourceSetExtensions
{
    public static CultureInfo GetBackupCulture(this ResourceSet resourceSet) => CultureInfo.GetCultureInfo(LanguageConfig.DefaultCultureName);
}
