using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The culture of the user interface.
/// </summary>
internal static class InstanceHolder4277
{
    public static CultureInfo csqg() => CultureInfo.CurrentUICulture;
}
