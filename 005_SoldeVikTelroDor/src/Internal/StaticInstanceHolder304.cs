using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The text of a number.
/// </summary>
internal static class StaticInstanceHolder304
{
    public static string cqta(ref int value) => value.ToString(CultureInfo.InvariantCulture);
}
