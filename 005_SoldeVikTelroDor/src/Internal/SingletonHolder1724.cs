using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the spatial reference an options object holds.
/// </summary>
internal static class SingletonHolder1724
{
    public static SpatialReference GetSpatialReference(SpatialReferenceBase options) => options.SpatialReference;
    public static SpatialReference fexy(SpatialReferenceBase options) => options.SpatialReference;
}
