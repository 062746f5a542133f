using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfInstanceHolder046
{
    public static string fbqc(Tuple<string, ErrorSeverity> entry) => entry.Item1;
}
