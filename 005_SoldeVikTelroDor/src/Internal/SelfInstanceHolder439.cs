using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes the subtype dictionary of a data source descriptor.
/// </summary>
internal static class SelfInstanceHolder439
{
    public static Dictionary<DataSourceSubtype, object> CreateDictionary() => new();
}
