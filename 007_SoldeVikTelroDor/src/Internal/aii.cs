using System;

namespace SoldeVik.TelroDor.Internal;

internal static class aii
{
    public static object fqj(Type type) => Activator.CreateInstance(type);
}
