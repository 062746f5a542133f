using System;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder3487
{
    public static bool cske(Type first, Type second) => first == second;
}
