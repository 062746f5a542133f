using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SettingsReader
{
    public static bool ReadBool(IReadOnlyDictionary<string, string> settings, string key, bool defaultValue) =>
        settings.TryGetValue(key, out string value) && bool.TryParse(value, out bool flag) ? flag : defaultValue;
}
