using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the xy resolution of a spatial reference.
/// </summary>
internal static class InstanceHolder39111
{
    public static double duai(SpatialReference spatialReference) => spatialReference.XYResolution;
}
