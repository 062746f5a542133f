using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfInstanceHolder038
{
    public static string fbpm() => Environment.UserName;
}
