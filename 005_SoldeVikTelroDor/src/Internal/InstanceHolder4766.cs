using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a dictionary's entry for a key.
/// </summary>
internal static class InstanceHolder4766
{
    public static void SetEntry(Dictionary<string, string> dictionary, string key, string value) => dictionary[key] = value;
}
