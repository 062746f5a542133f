using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the value of a copied layer property kept under its key (throws when the key is absent).
/// </summary>
internal static class DictionaryReader
{
    public static object ewsp(IReadOnlyDictionary<string, object> values, string key) => values[key];

    public static object Read(IReadOnlyDictionary<string, object> values, string key) => values[key];
}
