using System.Configuration;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The value of a setting of a settings class, by the setting's name.
/// </summary>
internal static class SelfInstanceHolder423
{
    public static object GetItem(ApplicationSettingsBase settings, string propertyName) => settings[propertyName];
}
