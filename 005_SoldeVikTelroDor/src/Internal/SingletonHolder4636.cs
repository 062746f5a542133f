using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the resource manager of the Modify Table resources.
/// </summary>
internal static class SingletonHolder4636
{
    public static ResourceManager GetInstance() => global::SoldeVik.TelroDor.UI.ViewModels.ModifyTable.ModifyTableResources.ResourceManager;
}
