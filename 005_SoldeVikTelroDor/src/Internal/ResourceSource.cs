using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the resource manager of the Core resources.
/// </summary>
internal static class ResourceSource
{
    public static ResourceManager GetManager() => global::SoldeVik.TelroDor.Core.Properties.Resources.ResourceStore;
}
