using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Formats a message.
/// </summary>
internal static class StaticInstanceHolder094
{
    public static string cqcw(string format, object[] args) => string.Format(CultureInfo.CurrentCulture, format, args);
}
