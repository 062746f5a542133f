using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfInstanceHolder037
{
    public static string fbpk() => Environment.MachineName;
}
