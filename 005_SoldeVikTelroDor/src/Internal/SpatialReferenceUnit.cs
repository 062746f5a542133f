using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The unit of a spatial reference.
/// </summary>
internal static class SpatialReferenceUnit
{
    public static Unit faag(SpatialReference spatialReference) => spatialReference.Unit;
}
