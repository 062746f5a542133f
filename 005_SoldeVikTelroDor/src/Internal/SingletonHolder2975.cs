using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A type's name.
/// </summary>
internal static class SingletonHolder2975
{
    public static string cocr(Type type) => type.Name;
}
