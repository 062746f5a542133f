using System.Configuration;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A synchronized (thread-safe) wrapper of a settings class.
/// </summary>
internal static class SettingsLoader
{
    public static SettingsBase Synchronized(SettingsBase settings) => SettingsBase.Synchronized(settings);
}
