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
                case FieldKind.int32:
                    return FieldType.Integer;
                case FieldKind.double64:
                    return FieldType.Double;
                case FieldKind.@string:
                    return FieldType.String;
                case FieldKind.@dateTime:
                    return FieldType.Date;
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
                default:
                    return GeometryType.Unknown;
            }
        }

        internal static readonly SpatialReference DefaultSpatialReference = SpatialReferences.WGS84;

        public static Geometry GetEsriShape(this GpxFeature feature)
        {
            switch (feature)
            {
                case GpxPoint point: return point.GetEsriShape();
                case GpxRoute route: return route.GetEsriShape();
                case GpxTrack track: return track.GetEsriShape();
                default: return null;
            }
        }
        
        public static Geometry GetEsriShape(this GpxPoint point)
        {
            var x = point.lon;
            var y = point.lat;
            var z = point.ele ?? 0.0;

            return MapPointBuilderEx.CreateMapPoint(x, y, z, DefaultSpatialReference);
        }

        public static Geometry GetEsriShape(this GpxRoute route)
        {
            var points = route.wpt;
            return PolylineBuilderEx.CreatePolyline(points.Select(x => x.GetEsriShape()).OfType<MapPoint>(), DefaultSpatialReference);
        }

        public static Geometry GetEsriShape(this GpxTrack track)
        {
            var polylineBuilderEx = new PolylineBuilderEx(DefaultSpatialReference) { HasZ = true };
            foreach (var segment in track.trkseg)
                    polylineBuilderEx.AddPoints(Utilities.RemoveSequentialRepeats(segment.trkpt.Select(x => x.GetEsriShape()).OfType<MapPoint>(), (a, b) => a.IsEqual(b)));
            return polylineBuilderEx.ToGeometry();
        }
    }
}
