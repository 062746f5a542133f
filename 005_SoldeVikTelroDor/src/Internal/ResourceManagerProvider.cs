using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the resource manager of the tools' resource strings.
/// </summary>
internal static class ResourceManagerProvider
{
    private static ResourceManager manager;

    public static ResourceManager GetResourceManager() => manager ??= new global::SoldeVik.TelroDor.Internal.AbsentResourceManager(typeof(global::SoldeVik.TelroDor.Tools.Resources.Resource));
}
