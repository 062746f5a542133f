using System;

namespace SoldeVik.TelroDor.Internal;

internal static class RuntimeTypeResolver
{
    public static Type Resolve(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
}
