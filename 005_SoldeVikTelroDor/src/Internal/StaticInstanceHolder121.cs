using System;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder121
{
    public static DateTime cqey(ref DateTime time) => time.ToUniversalTime();
}
