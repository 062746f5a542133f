using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the resource manager of the customizer resources.
/// </summary>
internal static class SelfInstanceHolder094
{
    public static ResourceManager GetInstance() => global::SoldeVik.TelroDor.Core.Customization_old.CustomizerResources.LoadedResourceManager;

    public static ResourceManager GetResourceManager() => global::SoldeVik.TelroDor.Core.Customization_old.CustomizerResources.LoadedResourceManager;

    public static ResourceManager fbtu() => global::SoldeVik.TelroDor.Core.Customization_old.CustomizerResources.LoadedResourceManager;
}
