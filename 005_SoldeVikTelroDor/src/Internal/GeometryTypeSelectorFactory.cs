using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the control that selects the fishnet's output geometry type.
/// </summary>
internal static class GeometryTypeSelectorFactory
{
    public static EnumSelectorViewModel<FishnetGeometryType> Create(EnumValueParameter<FishnetGeometryType> parameter) => new EnumSelectorViewModel<FishnetGeometryType>(parameter);
}
