using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a set of names holds the name.
/// </summary>
internal static class SingletonHolder2825
{
    public static bool cobn(HashSet<string> names, string name) => names.Contains(name);
}
