using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes a value of a copied layer property into its set of values, under its key.
/// </summary>
internal static class DictionaryWriter
{
    public static void ewsn(Dictionary<string, object> values, string key, object value) => values[key] = value;

    public static void Write(Dictionary<string, object> values, string key, object value) => values[key] = value;
}
