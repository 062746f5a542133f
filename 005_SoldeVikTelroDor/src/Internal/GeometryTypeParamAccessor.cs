using SoldeVik.TelroDor.UI.Tools.CreateFishnet;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The geometry type parameter of the fishnet options page: the page's primary parameter.
/// </summary>
internal static class GeometryTypeParamAccessor
{
    public static EnumValueParameter<FishnetGeometryType> Get(OptionsViewModel page) => (EnumValueParameter<FishnetGeometryType>)page.PrimaryParam;
}
