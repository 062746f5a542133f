using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A copied value as a value of the given enumeration.
/// </summary>
internal static class InstanceHolder0516
{
    public static object ewyv(Type enumType, object value) => Enum.ToObject(enumType, value);
}
