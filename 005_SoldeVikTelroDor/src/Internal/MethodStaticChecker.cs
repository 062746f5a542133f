using System.Reflection;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a method is static.
/// </summary>
internal static class MethodStaticChecker
{
    public static bool dpfc(MethodInfo method) => method.IsStatic;
}
