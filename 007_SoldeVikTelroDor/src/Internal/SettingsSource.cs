using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The part's settings. The first commit holds no settings store: the source is empty, so every setting reads as its default.
/// </summary>
internal static class SettingsSource
{
    private static readonly Dictionary<string, string> settings = new Dictionary<string, string>();

    public static IReadOnlyDictionary<string, string> Load() => settings;
}
