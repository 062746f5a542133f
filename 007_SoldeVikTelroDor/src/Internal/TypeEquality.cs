using System;

namespace SoldeVik.TelroDor.Internal;

internal static class TypeEquality
{
    public static bool AreEqual(Type left, Type right) => left == right;
}
