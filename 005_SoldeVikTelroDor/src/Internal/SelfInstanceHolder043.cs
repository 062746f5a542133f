using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfInstanceHolder043
{
    public static List<Tuple<string, ErrorSeverity>> fbpw() => new List<Tuple<string, ErrorSeverity>>();
}
