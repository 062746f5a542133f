using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfInstanceHolder048
{
    public static ErrorSeverity fbqg(Tuple<string, ErrorSeverity> entry) => entry.Item2;
}
