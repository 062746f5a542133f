using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the spatial reference a spatial reference parameter falls back to: the input's.
/// </summary>
internal static class SharedInstanceHolder137
{
    public static void SetInputSpatialReference(SpatialReferenceParameter parameter, ISpatialReference spatialReference) => parameter.FallbackSpatialReference = spatialReference;
}
