using System;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0419
{
    public static object crmm(Type type) => Activator.CreateInstance(type);
}
