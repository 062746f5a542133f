using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The well-known id of a spatial reference's geographic coordinate system.
/// </summary>
internal static class InstanceHolder46611
{
    public static int dugc(SpatialReference spatialReference) => spatialReference.GcsWkid;
}
