using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the resource manager of the tools' properties resources.
/// </summary>
internal static class ResourceManagerHost
{
    public static ResourceManager ResourceManager => global::SoldeVik.TelroDor.Tools.Properties.Resources.ResourceManager;
}
