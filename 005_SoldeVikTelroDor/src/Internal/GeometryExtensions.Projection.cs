using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Projection of geometries into another spatial reference.
/// </summary>
internal static partial class GeometryExtensions
{
    /// <summary>
    /// The geometry in the spatial reference: itself where either has none or both are the same, else projected.
    /// </summary>
    public static T ProjectTo<T>(this T geometry, SpatialReference spatialReference) where T : Geometry
    {
        if (geometry == null || spatialReference == null || geometry.SpatialReference == null || geometry.SpatialReference.IsEqualTo(spatialReference, false))
            return geometry;
        return (T)GeometryEngine.Instance.Project(geometry, spatialReference);
    }

    public static Geometry Project(this Geometry geometry, SpatialReference spatialReference) => ProjectTo(geometry, spatialReference);

    /// <summary>
    /// Tells whether two spatial references are the same (the same well-known id, or without one the same text).
    /// </summary>
    public static bool IsEqualTo(this SpatialReference first, SpatialReference second, bool compareVertical)
    {
        if (first == null || second == null)
            return ReferenceEquals(first, second);
        return first.Wkid == second.Wkid && (first.Wkid != 0 || first.Wkt == second.Wkt);
    }
}
