using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds a name to a set of names.
/// </summary>
internal static class SingletonHolder2785
{
    public static bool cobf(HashSet<string> names, string name) => names.Add(name);
}
