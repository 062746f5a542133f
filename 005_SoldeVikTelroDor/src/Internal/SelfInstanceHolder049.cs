using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfInstanceHolder049
{
    public static WarningLevel fbqi(Tuple<string, WarningLevel> entry) => entry.Item2;
}
