using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates an empty dictionary of texts.
/// </summary>
internal static class SingletonHolder1895
{
    public static Dictionary<string, string> CreateDictionary() => new Dictionary<string, string>();
}
