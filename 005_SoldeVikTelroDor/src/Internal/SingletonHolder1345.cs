using System.Runtime.CompilerServices;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The text of an interpolated string (the handler is cleared).
/// </summary>
internal static class SingletonHolder1345
{
    public static string ToStringAndClear(ref DefaultInterpolatedStringHandler handler) => handler.ToStringAndClear();
}
