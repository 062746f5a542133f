/*
 * Rebuilds ArcGIS geometries point by point: it rotates polygons about their centroid, shifts
 * polygons, polylines, multipoints and points by an offset, and merges or splits multipart shapes
 * part by part. The polygon methods flatten each part into a point list and hand it to TurnRing or
 * MoveRing. Those methods rebuild every point in the spatial reference given at construction,
 * copying Z and M only when the constructor flags ask for them. The single part of each returned
 * polyline then becomes a ring of the new polygon. Merging and splitting reuse segment collections
 * and never rebuild points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;


namespace SoldeVik.TelroDor.Geoprocessing.Tools.AttractFeatures
{
    public class GeometryManipulator
    {
        /// <summary>
        /// Spatial reference stamped on every rebuilt point; the assemble methods take their own
        /// instead.
        /// </summary>
        private readonly SpatialReference _spatialReference;
        private readonly bool _hasM;
        private readonly bool _hasZ;

        public GeometryManipulator(SpatialReference spatialReference, bool hasM, bool hasZ)
        {
            _spatialReference = spatialReference;
            _hasM = hasM;
            _hasZ = hasZ;
        }

        public Polygon TurnPolygon(Polygon polygon, double angle)
        {
            // The centroid is taken once for the whole polygon, so every part turns about the same
            // pivot and the parts keep their places relative to one another.
            MapPoint mapPoint = GeometryEngine.Instance.Centroid(polygon);
            double x = mapPoint.X;
            double y = mapPoint.Y;

            List<ReadOnlySegmentCollection> list = new List<ReadOnlySegmentCollection>();
            foreach (ReadOnlySegmentCollection current in polygon.Parts)
            {
                // Capacity is the segment count plus one because the part's start point comes
                // first and each segment adds its end; a closed square of four segments gives five
                // points, the last repeating the first.
                List<MapPoint> list2 = new List<MapPoint>(current.Count + 1)
                {
                    current[0].StartPoint
                };
                foreach (Segment segment in current)
                {
                    list2.Add(segment.EndPoint);
                }
                Polyline polyline = TurnRing(list2, angle, x, y);
                // The rotated points come back as a one-part polyline, and that part is reused as
                // the polygon ring.
                list.Add(polyline.Parts.First());
            }
            return PolygonBuilderEx.CreatePolygon(list, null);
        }

        /// <summary>
        /// Overwrites the caller's list in place with the rotated points, then builds a polyline
        /// from them.
        /// </summary>
        public Polyline TurnRing(List<MapPoint> inputRing, double angle, double cx, double cy)
        {
            double num = Math.Cos(angle);
            double num2 = Math.Sin(angle);
            for (int i = 0; i < inputRing.Count; i++)
            {
                MapPoint mapPoint = inputRing[i];
                double num3 = mapPoint.X - cx;
                double num4 = mapPoint.Y - cy;
                // Standard 2D rotation of the offset from the pivot; with angle π/2, a point at
                // (cx+1, cy) gives offsets (1, 0) and lands at (cx, cy+1).
                MapPointBuilderEx mapPointBuilderEx = new MapPointBuilderEx(num3 * num - num4 * num2 + cx, num3 * num2 + num4 * num + cy, _spatialReference);
                if (_hasZ)
                {
                    mapPointBuilderEx.Z = mapPoint.Z;
                }
                if (_hasM)
                {
                    mapPointBuilderEx.M = mapPoint.M;
                }
                inputRing[i] = mapPointBuilderEx.ToGeometry();
            }
            return PolylineBuilderEx.CreatePolyline(inputRing, null);
        }

        public Polygon MovePolygon(Polygon polygon, double deltaX, double deltaY)
        {
            List<ReadOnlySegmentCollection> list = new List<ReadOnlySegmentCollection>();
            foreach (ReadOnlySegmentCollection current in polygon.Parts)
            {
                List<MapPoint> list2 = new List<MapPoint>(current.Count + 1)
                {
                    current[0].StartPoint
                };
                foreach (Segment segment in current)
                {
                    list2.Add(segment.EndPoint);
                }
                Polyline polyline = MoveRing(list2, deltaX, deltaY);
                list.Add(polyline.Parts.First());
            }
            return PolygonBuilderEx.CreatePolygon(list, null);
        }

        /// <summary>
        /// Replaces the list entries in place, so the caller's list holds the shifted points
        /// afterwards.
        /// </summary>
        public Polyline MoveRing(List<MapPoint> inputRing, double deltaX, double deltaY)
        {
            for (int i = 0; i < inputRing.Count; i++)
            {
                inputRing[i] = MovePoint(inputRing[i], deltaX, deltaY);
            }
            return PolylineBuilderEx.CreatePolyline(inputRing, null);
        }

        public Polyline MovePolyline(Polyline polyline, double deltaX, double deltaY)
        {
            PolylineBuilderEx polylineBuilderEx = new PolylineBuilderEx((SpatialReference)null) { HasZ = _hasZ, HasM = _hasM };
            foreach (ReadOnlySegmentCollection part in polyline.Parts)
            {
                polylineBuilderEx.AddPart(part.Select(segment => segment.StartPoint).Append(part.Last().EndPoint).Select(p => MovePoint(p, deltaX, deltaY)));
            }
            return polylineBuilderEx.ToGeometry();
        }

        /// <summary>
        /// Example: (10, 20) with deltas 3 and -5 gives (13, 15); Z and M are copied unchanged and
        /// are never shifted.
        /// </summary>
        public MapPoint MovePoint(MapPoint point, double deltaX, double deltaY)
        {
            double x = point.X + deltaX;
            double y = point.Y + deltaY;
            MapPointBuilderEx mapPointBuilderEx = new MapPointBuilderEx(x, y, _spatialReference);
            if (_hasZ)
            {
                mapPointBuilderEx.Z = point.Z;
            }
            if (_hasM)
            {
                mapPointBuilderEx.M = point.M;
            }
            return mapPointBuilderEx.ToGeometry();
        }

        public Multipoint MoveMultipoint(Multipoint multipoint, double deltaX, double deltaY)
        {
            return MultipointBuilderEx.CreateMultipoint(from p in multipoint.Points
                                                        select MovePoint(p, deltaX, deltaY), null);
        }

        /// <summary>
        /// Parts from all inputs are gathered in array order, each as its own segment list, so the
        /// result has one part for every input part.
        /// </summary>
        public Polygon AssemblePolygon(Polygon[] polygons, SpatialReference spatialRef)
        {
            List<List<Segment>> list = new List<List<Segment>>();
            for (int i = 0; i < polygons.Length; i++)
            {
                foreach (ReadOnlySegmentCollection item in polygons[i].Parts)
                {
                    list.Add(item.ToList());
                }
            }
            // Z and M awareness follows this instance's flags, not the inputs' own flags.
            PolygonBuilderEx polygonBuilderEx = new PolygonBuilderEx((SpatialReference)null)
            {
                SpatialReference = spatialRef,
                HasZ = _hasZ,
                HasM = _hasM
            };
            polygonBuilderEx.AddParts(list);
            return polygonBuilderEx.ToGeometry();
        }

        public Polyline AssemblePolyline(Polyline[] polylines, SpatialReference spatialRef)
        {
            List<List<Segment>> list = new List<List<Segment>>();
            for (int i = 0; i < polylines.Length; i++)
            {
                foreach (ReadOnlySegmentCollection item in polylines[i].Parts)
                {
                    list.Add(item.ToList());
                }
            }
            PolylineBuilderEx polylineBuilderEx = new PolylineBuilderEx((SpatialReference)null)
            {
                SpatialReference = spatialRef,
                HasZ = _hasZ,
                HasM = _hasM
            };
            polylineBuilderEx.AddParts(list);
            return polylineBuilderEx.ToGeometry();
        }

        /// <summary>
        /// Each part becomes a polygon of its own, in part order, with the input's spatial
        /// reference, so an inner ring comes back as a separate polygon rather than with its outer
        /// ring.
        /// </summary>
        public static List<Polygon> SplitPolygon(Polygon polygon)
        {
            List<Polygon> list = new List<Polygon>();
            foreach (ReadOnlySegmentCollection current in polygon.Parts)
            {
                list.Add(PolygonBuilderEx.CreatePolygon(current, polygon.SpatialReference));
            }
            return list;
        }

        /// <summary>
        /// Each part becomes its own single-part polyline, in order, keeping the input's spatial
        /// reference.
        /// </summary>
        public static List<Polyline> SplitPolyline(Polyline polyline)
        {
            List<Polyline> list = new List<Polyline>();
            foreach (ReadOnlySegmentCollection current in polyline.Parts)
            {
                list.Add(PolylineBuilderEx.CreatePolyline(current, polyline.SpatialReference));
            }
            return list;
        }
    }
}
