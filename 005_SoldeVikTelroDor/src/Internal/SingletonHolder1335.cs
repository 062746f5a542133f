using System.Runtime.CompilerServices;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Appends a value to an interpolated string.
/// </summary>
internal static class SingletonHolder1335
{
    public static void AppendFormatted(ref DefaultInterpolatedStringHandler handler, string value) => handler.AppendFormatted(value);
}
