using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfInstanceHolder044
{
    public static List<Tuple<string, WarningLevel>> fbpy() => new List<Tuple<string, WarningLevel>>();
}
