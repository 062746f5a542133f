using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Takes the smaller of two counts.
/// </summary>
internal static class StaticHolder1802
{
    public static int czkw(int a, int b) => Math.Min(a, b);
}
