using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the resource manager of the enum resources.
/// </summary>
internal static class ResourceManagerProvider2
{
    public static ResourceManager GetManager() => global::SoldeVik.TelroDor.Properties.EnumRes.ResourceManager;
}
