using System;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder500
{
    public static Type[] cric(Type type) => type.GetInterfaces();
}
