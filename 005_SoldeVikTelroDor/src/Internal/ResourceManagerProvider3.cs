using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the resource manager of the tools' properties resources.
/// </summary>
internal static class ResourceManagerProvider3
{
    public static ResourceManager GetResourceManager() => global::SoldeVik.TelroDor.Tools.Properties.Resources.ResourceManager;

    public static ResourceManager drbq() => global::SoldeVik.TelroDor.Tools.Properties.Resources.ResourceManager;
}
