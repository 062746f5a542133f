using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A culture's language tag.
/// </summary>
internal static class SingletonHolder0338
{
    public static string diee(CultureInfo culture) => culture.IetfLanguageTag;
}
