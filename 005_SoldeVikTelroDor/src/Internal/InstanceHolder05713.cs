using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a spatial reference is unknown.
/// </summary>
internal static class InstanceHolder05713
{
    public static bool IsUnknown(SpatialReference spatialReference) => spatialReference.IsUnknown;
}
