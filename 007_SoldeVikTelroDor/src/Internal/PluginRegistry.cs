using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The plug-in datasources registered in this process.
/// </summary>
internal static class PluginRegistry
{
    private static readonly List<RegistrationInfo> registrations = new List<RegistrationInfo>();

    public static void Register(RegistrationInfo registration) => registrations.Add(registration);
}
