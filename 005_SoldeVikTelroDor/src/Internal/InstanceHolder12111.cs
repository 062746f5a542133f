using System;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder12111
{
    public static bool dncz(Type first, Type second) => first != second;
}
