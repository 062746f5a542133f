using System;

namespace SoldeVik.TelroDor.Internal;

internal static class GuidEquality
{
    public static bool Check(Guid first, Guid second) => first == second;
}
