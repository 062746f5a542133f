using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates an empty set of names.
/// </summary>
internal static class SingletonHolder2775
{
    public static HashSet<string> cobd() => new HashSet<string>();
}
