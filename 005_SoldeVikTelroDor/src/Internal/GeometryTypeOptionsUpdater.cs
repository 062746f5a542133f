
namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the geometry types the fishnet may be written as, keeping the given one when it is among them.
/// </summary>
internal static class GeometryTypeOptionsUpdater
{
    public static void Update(EnumValueParameter<FishnetGeometryType> parameter, FishnetGeometryType[] values, FishnetGeometryType value) => parameter.SetValues(values, value);
}
