using System;

namespace SoldeVik.TelroDor.Internal;

internal static class afy
{
    public static Type[] flo(Type type) => type.GetInterfaces();
}
