using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the resource manager of the UI resources.
/// </summary>
internal static class SharedHolder325
{
    public static ResourceManager GetResourceManager() => global::SoldeVik.TelroDor.UI.Properties.Resources.ResourceManager;
}
