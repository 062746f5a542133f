/*
 * Static geometry helpers that pad or square envelopes, turn a vector or a segment into an angle
 * in radians, and find the polyline segment nearest a shape's centroid. They share no state beyond
 * the two angle constants that GetPolar uses.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Core.Data;
using System;
using System.Linq;
using SoldeVik.TelroDor.Geoprocessing.Tools.PolygonsFromPolylines;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.AttractFeatures
{
    public static class GeoUtils
    {
        public static Envelope GetExtent(Geometry geometry, double expansion)
        {
            Envelope envelope = geometry.Extent;
            // Only a zero width or height is padded, so points and axis-parallel lines gain area
            // while other extents keep their size.
            double expandXBy = envelope.Width <= 0 ? expansion : 0;
            double expandYBy = envelope.Height <= 0 ? expansion : 0;
            return envelope.Expand(expandXBy, expandYBy, false);
        }
        public static Envelope SquareExtent(Envelope envelope)
        {
            // The shorter side grows by half the difference, centred: a 10 by 4 envelope has its
            // height expanded by (10 - 4) / 2 = 3, and a square one comes back unchanged.
            double maxDifference = (Math.Max(envelope.Width, envelope.Height));
            if (envelope.Width < maxDifference)
            {
                return envelope.Expand((maxDifference - envelope.Width) / 2.0, 0.0, false); // expand width centered
            }
            else if (envelope.Height < maxDifference)
            {
                return envelope.Expand(0.0, (maxDifference - envelope.Height) / 2.0, false); // expand height centered
            }
            return envelope;
        }

        public static double Half_PI = Math.PI/2;

        public static double TwoPi = Math.PI*2;

        public static double GetPolar(double x, double y)
        {
            // Atan gives a value in -π/2..π/2, and the quadrant checks shift it into [0, 2π)
            // counterclockwise from +X: x=1, y=-1 gives -π/4 + 2π = 7π/4, x=-1, y=-1 gives π/4 + π
            // = 5π/4, and the origin gives 0.
            double polar = Math.Atan(y / x);
            if ((x > 0.0) && (y >= 0.0))
                return polar;
            if (x > 0.0 && y < 0.0)
                return polar + TwoPi;
            if (x < 0.0)
                return polar + Math.PI;
            if (x == 0.0 && y > 0.0)
                return Half_PI;
            if (x == 0.0 && y < 0.0)
                return TwoPi - Half_PI;

            return 0.0;
        }
        public static double GetSegmentDirection(Multipart multipart, int segmentIndex)
        {
            double dy = 0, dx = 0;
            Segment segment = multipart.Segments.ToArray()[segmentIndex];
            double x1 = segment.StartPoint.X;
            double x2 = segment.EndPoint.X;
            double y1 = segment.StartPoint.Y;
            double y2 = segment.EndPoint.Y;

            dy = y2 - y1;
            dx = x2 - x1;
            // Atan2(dx, dy) measures clockwise from +Y in (-π, π]: an eastward segment gives π/2,
            // a southward one π, and a westward one -π/2, while a zero-length segment returns 0.
            if (Math.Sqrt(dy * dy + dx * dx) == 0)
                return 0;
            else
                return Math.Atan2(dx, dy);

        }
        public static int GetInternalSegmentNumber(Geometry geometry, Polyline polyline)
        {
            double distanceToPoint = 0d;

            // distanceToPoint receives the distance along the polyline to its point nearest the
            // centroid, and param receives that point's offset from the line.
            GeometryEngine.Instance.QueryPointAndDistance(polyline, SegmentExtensionType.NoExtension, GeometryEngine.Instance.Centroid(geometry), AsRatioOrLength.AsLength, out distanceToPoint,
                out double param, out LeftOrRightSide side);

            double totalLength = 0;
            int index = 0;
            foreach (var segments in polyline.Parts)
            {
                foreach (var segment in segments)
                {
                    double currentSegmentLength = segment.Length;
                    totalLength += currentSegmentLength;
                    // Indexes run across all parts: with segments of length 3 and 4 and a distance
                    // of 5, the running total reaches 7 at index 1. An empty polyline falls
                    // through to -1.
                    if (totalLength >= distanceToPoint)
                    {
                        return index;
                    }
                    index++;
                }
            }
            return -1;
        }

    }
}
