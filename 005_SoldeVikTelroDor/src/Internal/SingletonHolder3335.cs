using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The culture of the current thread.
/// </summary>
internal static class SingletonHolder3335
{
    public static CultureInfo cofm() => CultureInfo.CurrentCulture;
}
