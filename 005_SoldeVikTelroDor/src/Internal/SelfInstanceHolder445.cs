using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the value of a subtype dictionary entry.
/// </summary>
internal static class SelfInstanceHolder445
{
    public static object GetValue(ref KeyValuePair<DataSourceSubtype, object> pair) => pair.Value;
}
