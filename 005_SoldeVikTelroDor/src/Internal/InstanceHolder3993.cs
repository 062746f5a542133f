using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the resource manager of the definition query resources.
/// </summary>
internal static class InstanceHolder3993
{
    public static ResourceManager eqnl() => global::SoldeVik.TelroDor.Tools.DefinitionQueryManager.DefinitionQueryResources.ResourceManager;
}
