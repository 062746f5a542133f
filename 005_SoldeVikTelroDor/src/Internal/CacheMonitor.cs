using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Counts a list's values.
/// </summary>
internal static class CacheMonitor
{
    public static int egoq(List<object> values) => values.Count;
}
