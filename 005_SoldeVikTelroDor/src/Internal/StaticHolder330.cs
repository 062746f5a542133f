using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The field types whose values a field of the given type holds: the integer types together, the floating-point types together, else the type alone.
/// </summary>
internal static class StaticHolder330
{
    private static readonly FieldType[] Integers = { FieldType.SmallInteger, FieldType.Integer, FieldType.BigInteger };

    private static readonly FieldType[] Reals = { FieldType.Single, FieldType.Double };

    public static IReadOnlyList<FieldType> cwxa(FieldType type) => Array.IndexOf(Integers, type) >= 0 ? Integers : Array.IndexOf(Reals, type) >= 0 ? Reals : new[] { type };
}
