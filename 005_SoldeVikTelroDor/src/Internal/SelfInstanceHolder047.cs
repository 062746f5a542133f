using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfInstanceHolder047
{
    public static string fbqe(Tuple<string, WarningLevel> entry) => entry.Item1;
}
