using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the key of a subtype dictionary entry.
/// </summary>
internal static class SelfInstanceHolder443
{
    public static DataSourceSubtype GetKey(ref KeyValuePair<DataSourceSubtype, object> pair) => pair.Key;
}
