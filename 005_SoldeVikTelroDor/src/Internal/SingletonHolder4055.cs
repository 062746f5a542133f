using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The invariant culture.
/// </summary>
internal static class SingletonHolder4055
{
    public static CultureInfo cypi() => CultureInfo.InvariantCulture;
}
