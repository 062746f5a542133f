using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the spatial reference of a spatial reference parameter.
/// </summary>
internal static class StaticHolder385
{
    public static void SetValue(SpatialReferenceParameter parameter, ISpatialReference spatialReference) => parameter.SpatialReference = spatialReference;
}
