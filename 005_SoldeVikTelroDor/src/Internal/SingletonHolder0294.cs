using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Turns a type handle into its type.
/// </summary>
internal static class SingletonHolder0294
{
    public static Type cnib(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

    public static Type GetTypeFromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
}
