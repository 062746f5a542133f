using System;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder3497
{
    public static bool cskg(Type type) => type.IsGenericType;
}
