using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether geometries of one spatial reference need a transformation to reach another.
/// </summary>
internal static class InstanceHolder46311
{
    public static bool NeedsTransformation(SpatialReference source, SpatialReference target) => source != null && !SpatialReference.AreEqual(source, target);
}
