using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The culture values are written in for display.
/// </summary>
internal static class StaticHolder140
{
    public static IFormatProvider cwii() => CultureInfo.CurrentCulture;
}
