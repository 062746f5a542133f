/*
 * Maps plugin field kinds and GPX feature kinds to ArcGIS field and geometry types, and turns GPX
 * features into ArcGIS geometries in WGS84. The GpxFeature overload of GetEsriShape dispatches on
 * runtime type to the point, route or track overloads. Routes and tracks build polylines from map
 * points made one GPX point at a time by the point overload.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Plugin;
using System.Linq;

namespace SoldeVik.TelroDor.GPX
{
    ///<summary>Optional methods which can be utilized in ArcGIS.</summary>
    public static class Conversion
    {
        public static FieldType ToEsri(this FieldKind fieldType)
        {
            switch (fieldType)
            {
                case FieldKind.Integer:
                    return FieldType.Integer;
                case FieldKind.Double:
                    return FieldType.Double;
                case FieldKind.String:
                    return FieldType.String;
                case FieldKind.Date:
                    return FieldType.Date;
                // Any kind not listed above maps to String.
                default:
                    return FieldType.String;
            }
        }

        public static GeometryType ToEsri(this GpxFeatureType featureType)
        {
            switch (featureType)
            {
                case GpxFeatureType.WayPoint:
                case GpxFeatureType.RoutePoint:
                case GpxFeatureType.TrackPoint:
                    return GeometryType.Point;
                case GpxFeatureType.Route:
                case GpxFeatureType.Track:
                    return GeometryType.Polyline;
                // Any feature type not listed above gets Unknown.
                default:
                    return GeometryType.Unknown;
            }
        }

        /// <summary>
        /// Every shape built here uses this reference, so all geometries carry WGS84 coordinates.
        /// </summary>
        internal static readonly SpatialReference DefaultSpatialReference = SpatialReferences.WGS84;

        public static Geometry GetEsriShape(this GpxFeature feature)
        {
            // Cases are tried in order; a feature matching none of the three types yields null.
            switch (feature)
            {
                case GpxPoint point: return point.GetEsriShape();
                case RouteFeature route: return route.GetEsriShape();
                case TrackFeature track: return track.GetEsriShape();
                default: return null;
            }
        }
        
        public static Geometry GetEsriShape(this GpxPoint point)
        {
            var x = point.Longitude;
            var y = point.Latitude;
            // A missing elevation becomes 0 so each point has a Z value; for example, longitude 10
            // and latitude 60 with no elevation give (10, 60, 0).
            var z = point.Elevation ?? 0.0;

            return MapPointBuilderEx.CreateMapPoint(x, y, z, DefaultSpatialReference);
        }

        internal static Geometry GetEsriShape(this RouteFeature route)
        {
            var points = route.Points;
            // Each route point goes through the GpxPoint overload, and OfType keeps only results
            // that are map points.
            return PolylineBuilderEx.CreatePolyline(points.Select(x => x.GetEsriShape()).OfType<MapPoint>(), DefaultSpatialReference);
        }

        internal static Geometry GetEsriShape(this TrackFeature track)
        {
            // HasZ is set so the elevation carried by each map point is kept in the polyline.
            var polylineBuilderEx = new PolylineBuilderEx(DefaultSpatialReference) { HasZ = true };
            foreach (var segment in track.Segments)
                    polylineBuilderEx.AddPoints(Utilities.RemoveSequentialRepeats(segment.Points.Select(x => x.GetEsriShape()).OfType<MapPoint>(), (a, b) => a.IsEqual(b)));
            return polylineBuilderEx.ToGeometry();
        }
    }
}
