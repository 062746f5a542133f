using SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of a geometry information item's view model.
/// </summary>
internal static class SharedHolder480
{
    public static string GetViewModelName(GeometryAttributeViewModel attribute) => attribute.Name;
}
