using System.Runtime.CompilerServices;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Appends literal text to an interpolated string.
/// </summary>
internal static class SingletonHolder1325
{
    public static void AppendLiteral(ref DefaultInterpolatedStringHandler handler, string value) => handler.AppendLiteral(value);
}
