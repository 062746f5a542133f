using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates an instance of a type.
/// </summary>
internal static class SelfInstanceHolder078
{
    public static object fbso(Type type, bool nonPublic) => Activator.CreateInstance(type, nonPublic);
}
