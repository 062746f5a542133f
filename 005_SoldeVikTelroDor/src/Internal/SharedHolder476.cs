using SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Loads the items of a geometry information list.
/// </summary>
internal static class SharedHolder476
{
    public static void ddjh(AttributeListViewModel list) => list.LoadValue();
}
