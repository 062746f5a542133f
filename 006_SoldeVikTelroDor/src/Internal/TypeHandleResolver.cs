using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class TypeHandleResolver
    {
        public static Type Resolve(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
    }
}
