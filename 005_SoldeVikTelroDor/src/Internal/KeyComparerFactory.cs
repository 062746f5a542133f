using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The comparer of parameter names in a parameter collection.
/// </summary>
internal static class KeyComparerFactory
{
    public static IEqualityComparer<string> evxj() => StringComparer.OrdinalIgnoreCase;
}
