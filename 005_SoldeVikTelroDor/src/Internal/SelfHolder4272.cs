using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of an enum value.
/// </summary>
internal static class SelfHolder4272
{
    public static string dvpw(Type enumType, object value) => Enum.GetName(enumType, value);
}
