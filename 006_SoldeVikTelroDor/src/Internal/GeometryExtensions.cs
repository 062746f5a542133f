using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Conversions from KML geometries to map geometries.
/// </summary>
internal static class GeometryExtensions
{
    private static MapPoint ToMapPoint(this Coordinate coordinate, bool includeZ)
    {
        if (!includeZ)
        {
            return MapPointBuilderEx.CreateMapPoint(coordinate.X, coordinate.Y, SpatialReferences.WGS84);
        }

        return MapPointBuilderEx.CreateMapPoint(coordinate.X, coordinate.Y, coordinate.Z, SpatialReferences.WGS84);
    }

    private static List<MapPoint> ToMapPointList(this CoordinateCollection coordinates, bool includeZ)
    {
        if (coordinates is null) { return null; }

        return coordinates.Coordinates.ToMapPoints(includeZ);
    }

    /// <summary>
    /// Converts the coordinates to map points, skipping empty entries.
    /// </summary>
    internal static List<MapPoint> ToMapPoints(this List<Coordinate> coordinates, bool includeZ)
    {
        if (coordinates is null) { return null; }

        return coordinates
            .Where(coordinate => coordinate != null)
            .Select(coordinate => coordinate.ToMapPoint(includeZ))
            .ToList();
    }

    /// <summary>
    /// Converts a KML point to a map point.
    /// </summary>
    internal static MapPoint ToMapPointFromPart(this KmlPoint point, bool includeZ)
    {
        Coordinate coordinate = point.Coordinates;
        if (coordinate is null) { return null; }

        return coordinate.ToMapPoint(includeZ);
    }

    /// <summary>
    /// Converts KML line strings to a polyline with one part for each line string.
    /// </summary>
    internal static Polyline ToPolylineFromSegments(this LineString[] lineStrings, bool includeZ)
    {
        if (lineStrings is null || lineStrings.Length == 0) { return null; }

        PolylineBuilderEx builder = new(SpatialReferences.WGS84);
        builder.HasZ = includeZ;

        for (int i = 0; i < lineStrings.Length; i++)
        {
            List<MapPoint> points = lineStrings[i].Coordinates.ToMapPointList(includeZ);
            if (points != null)
            {
                builder.AddPart(points);
            }
        }

        return builder.ToGeometry();
    }

    /// <summary>
    /// Converts KML linear rings to a polyline with one part for each ring.
    /// </summary>
    internal static Polyline ToPolylineFromPaths(this LinearRing[] rings, bool includeZ)
    {
        if (rings is null || rings.Length == 0) { return null; }

        PolylineBuilderEx builder = new(SpatialReferences.WGS84);
        builder.HasZ = includeZ;

        for (int i = 0; i < rings.Length; i++)
        {
            List<MapPoint> points = rings[i].Coordinates.ToMapPointList(includeZ);
            if (points != null)
            {
                builder.AddPart(points);
            }
        }

        return builder.ToGeometry();
    }

    /// <summary>
    /// Converts KML polygons to a polygon with their outer and inner boundaries as parts.
    /// </summary>
    internal static Polygon ToPolygon(this KmlPolygon[] polygons, bool includeZ)
    {
        if (polygons is null || polygons.Length == 0) { return null; }

        PolygonBuilderEx builder = new(SpatialReferences.WGS84);
        builder.HasZ = includeZ;

        for (int i = 0; i < polygons.Length; i++)
        {
            KmlPolygon polygon = polygons[i];
            List<MapPoint> outer = polygon.OuterBoundary.Coordinates.ToMapPointList(includeZ);
            builder.AddPart(outer);

            foreach (LinearRing ring in polygon.InnerBoundaries)
            {
                List<MapPoint> inner = ring.Coordinates.ToMapPointList(includeZ);
                builder.AddPart(inner);
            }
        }

        return builder.ToGeometry();
    }
}
