/*
 * Wraps an ArcGIS geometry and converts it to and from flat binary streams of X/Y doubles. The
 * writers emit only coordinates, with no counts or type markers, so the reader must learn the
 * counts some other way. The readers take a count from the caller or read it as an Int64 from the
 * stream. The sign of a ring count decides whether the ring replaces the wrapped polygon or is
 * appended to it as an inner ring. DeserializePolygon builds outer rings and holes and then
 * normalises orientation. The ISimpleBinarySerializable reader picks between a plain vertex-ring
 * format and a segment format that carries arcs and circles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArcGIS.Core.Geometry;
using SoldeVik;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.Algorithms.ArcGISPro
{
    public sealed partial class GeometryWrapper : IBinarySerializable, ISimpleBinarySerializable
    {


        public GeometryWrapper(Geometry geometry)
        {
            this.Geometry = geometry;
        }

        public GeometryWrapper()
        {
        }

        /// <summary>
        /// Holds the wrapped shape. It is only assigned by the constructor or by the readers, so
        /// after the parameterless constructor it stays unset until a read succeeds.
        /// </summary>
        public Geometry Geometry { get; private set; }

        /// <summary>
        /// The absolute value of count is the number of X/Y pairs to read, and its sign picks the
        /// ring's role. A positive count builds a new polygon that replaces Geometry. A negative
        /// count appends the ring to the polygon already held.
        /// </summary>
        public void Deserialize(BinaryReader binaryReader, int count)
        {
            int pointCount = Math.Abs(count);
            // ToArray evaluates the query in order, and C# evaluates arguments left to right, so
            // each point takes an X and then a Y from the stream.
            Polygon geometry = PolygonBuilderEx.CreatePolygon(
                (from i in Enumerable.Range(0, pointCount)
                 select MapPointBuilderEx.CreateMapPoint(binaryReader.ReadDouble(), binaryReader.ReadDouble(), null))
                 .ToArray(), null);

            // Forces a standalone ring to non-negative area before it replaces whatever Geometry
            // held.
            if (count > 0)
            {
                if (geometry.Area < 0d)
                {
                    geometry = GeometryEngine.Instance.ReverseOrientation(geometry) as Polygon;
                }
            }
            else
            {
                // Forces the ring to non-positive area and then appends it to the existing
                // polygon's parts. For example, a count of -4 whose ring has area +10 is reversed
                // to -10 and added as an extra part.
                if (geometry.Area > 0d)
                {
                    geometry = GeometryEngine.Instance.ReverseOrientation(geometry) as Polygon;
                }

                PolygonBuilder polygonBuilder = new PolygonBuilder(Geometry as Polygon);
                try
                {
                    polygonBuilder.AddParts(geometry.Parts);
                    geometry = polygonBuilder.ToGeometry();
                }
                finally
                {
                    if (polygonBuilder != null)
                    {
                        ((IDisposable)polygonBuilder).Dispose();
                    }
                }
            }

            this.Geometry = geometry;
        }

        /// <summary>
        /// Writes every vertex as an X double followed by a Y double. Envelope, multipatch and
        /// unknown types write nothing.
        /// </summary>
        public void Serialize(BinaryWriter binaryWriter)
        {
            var geographicType = Geometry.GeometryType;

            switch (geographicType)
            {
                case GeometryType.Multipoint:
                case GeometryType.Point:
                case GeometryType.Polyline:
                    WriteMapPoints(Geometry, binaryWriter);
                    break;
                case GeometryType.Polygon:
                    {
                        // Each part is turned into its own polygon, so the points go out part by
                        // part in part order.
                        using (var polygons = ((Multipart)Geometry).Parts
                            .Select((p) => PolygonBuilderEx.CreatePolygon(p, null))
                            .GetEnumerator())
                        {
                            while (polygons.MoveNext())
                            {
                                WriteMapPoints(polygons.Current, binaryWriter);
                            }
                        }

                        break;
                    }
                case GeometryType.Multipatch:
                case GeometryType.Envelope:
                case GeometryType.Unknown:
                default:
                    break;
            }
        }

        /// <summary>
        /// Unlike Serialize, a polygon's vertices are written in one run through the whole geometry
        /// rather than part by part.
        /// </summary>
        public void SerializeAsSinglePartPolygon(BinaryWriter binaryWriter)
        {
            var geographicType = Geometry.GeometryType;

            switch (geographicType)
            {
                case GeometryType.Multipoint:
                case GeometryType.Point:
                case GeometryType.Polygon:
                case GeometryType.Polyline:
                    WriteMapPoints(Geometry, binaryWriter);
                    break;
                case GeometryType.Multipatch:
                case GeometryType.Envelope:
                case GeometryType.Unknown:
                default:
                    break;
            }
        }

        /// <summary>
        /// Consumes exactly two doubles, X then Y.
        /// </summary>
        public void DeserializePoint(BinaryReader binaryReader)
        {
            MapPoint point = MapPointBuilderEx.CreateMapPoint(
                binaryReader.ReadDouble(),
                binaryReader.ReadDouble());
            this.Geometry = point;
        }

        /// <summary>
        /// count is the plain point count with no sign convention, and Enumerable.Range rejects a
        /// negative value.
        /// </summary>
        public void DeserializePath(BinaryReader binaryReader, int count)
        {
            var points = (from i in Enumerable.Range(0, count)
                          select new Coordinate2D(binaryReader.ReadDouble(),
                                       binaryReader.ReadDouble()))
                                        .ToArray();
            this.Geometry = PolylineBuilderEx.CreatePolyline(points, null);
        }

        /// <summary>
        /// Expects an Int64 ring count with its points, then an Int64 hole count and an Int64
        /// remaining count. These are followed by the hole rings and then the other rings, each
        /// prefixed by its own Int64 count.
        /// </summary>
        public void DeserializePolygon(BinaryReader binaryReader)
        {
            // The 64-bit value is narrowed to int, and its sign then decides replace versus append
            // inside Deserialize.
            var numOfParts = (int)binaryReader.ReadInt64();
            this.Deserialize(binaryReader, numOfParts);

            var holeCount = binaryReader.ReadInt64();
            var remainingCount = binaryReader.ReadInt64();

            if (holeCount > 0)
            {
                var holes = new List<Geometry>();
                for (int i = 0; i < holeCount; i++)
                {
                    holes.Add(ReadSinglePart(binaryReader));
                }

                // Unioning merges overlapping holes. The union's boundary rings are rebuilt as one
                // polygon and forced to non-positive area before AddHoles combines them with the
                // outer polygon.
                var union = GeometryEngine.Instance.Union(holes);
                var holePolygon = PolygonBuilderEx.CreatePolygon(
                    ((Multipart)GeometryEngine.Instance.Boundary(union)).Parts, null);
                if (holePolygon.Area > 0d)
                {
                    holePolygon = GeometryEngine.Instance.ReverseOrientation(holePolygon) as Polygon;
                }

                this.Geometry = AddHoles((Polygon)this.Geometry, holePolygon);
                // The remaining count includes the holes already read. For example, 2 holes with a
                // remaining count of 5 leaves 3 more rings to read.
                remainingCount -= holeCount;
            }

            // Each extra ring goes through Deserialize, so a positive count replaces everything
            // built so far, including the holes, while a negative count appends.
            for (int i = 0; i < remainingCount; i++)
            {
                numOfParts = (int)binaryReader.ReadInt64();
                this.Deserialize(binaryReader, numOfParts);
            }

            // This area is captured here and taken again if the geometry is swapped for its
            // extent, so the later orientation check uses the current shape.
            var area = (this.Geometry as Polygon).Area;
            // A polygon whose area magnitude is below 1E-12 is degenerate, so it is replaced by a
            // polygon built from its extent.
            if (Math.Abs(area) < 1E-12)
            {
                this.Geometry = ToPolygon(this.Geometry.Extent);
                area = (this.Geometry as Polygon).Area;
            }

            // A net negative area means the whole shape is wound the wrong way, so all of its
            // parts are reversed together.
            if (area < 0d)
            {
                this.Geometry = GeometryEngine.Instance.ReverseOrientation(this.Geometry as Multipart);
            }

            // Simplifying is done only when holes were cut in, where the combined rings can
            // overlap or touch.
            if (holeCount > 0)
            {
                this.Geometry = GeometryEngine.Instance.SimplifyAsFeature(this.Geometry, true);
            }
        }

        /// <summary>
        /// Unsupported types yield an empty sequence, so the writers silently emit nothing for
        /// them.
        /// </summary>
        private static IEnumerable<MapPoint> GetPoints(Geometry geometry)
        {
            var geographicType = geometry.GeometryType;

            switch (geographicType)
            {
                case GeometryType.Point:
                    return new[] { (MapPoint)geometry };
                case GeometryType.Multipoint:
                    return ((Multipoint)geometry).Points;
                case GeometryType.Polyline:
                case GeometryType.Polygon:
                    return ((Multipart)geometry).Points;
                case GeometryType.Multipatch:
                case GeometryType.Envelope:
                case GeometryType.Unknown:
                default:
                    return Enumerable.Empty<MapPoint>();
            }
        }
        private static void WriteMapPoints(Geometry geometry, BinaryWriter binaryWriter)
        {
            using (var geometryEnumerator = GetPoints(geometry).GetEnumerator())
            {
                while (geometryEnumerator.MoveNext())
                {
                    binaryWriter.Write(geometryEnumerator.Current.X);
                    binaryWriter.Write(geometryEnumerator.Current.Y);
                }
            }
        }

        /// <summary>
        /// The count's sign is ignored. Every hole ring is forced to non-negative area here, and
        /// its final orientation is fixed after the union.
        /// </summary>
        private Polygon ReadSinglePart(BinaryReader binaryReader)
        {
            var pointCount = Math.Abs((int)binaryReader.ReadInt64());
            Polygon part = PolygonBuilderEx.CreatePolygon(
                from i in Enumerable.Range(0, pointCount)
                select MapPointBuilderEx.CreateMapPoint(binaryReader.ReadDouble(),
                                       binaryReader.ReadDouble(), null),
                null);
            if (part.Area < 0d)
            {
                part = GeometryEngine.Instance.ReverseOrientation(part) as Polygon;
            }
            return part;
        }


        /// <summary>
        /// false selects the segment format with arcs and circles, and true selects the plain
        /// vertex-ring format.
        /// </summary>
        void ISimpleBinarySerializable.Deserialize(BinaryReader binaryReader, bool useDensify)
        {
            if (useDensify == false)
            {
                this.DeserializeFromFacade(binaryReader);
            }
            else
            {
                this.DeserializeFromGeoFabric(binaryReader);
            }
        }

        /// <summary>
        /// Layout is a leading Int64 that is skipped, an Int64 part count, one Int64 point count
        /// per part, and then each part's X/Y pairs. A part count of zero leaves Geometry
        /// unchanged.
        /// </summary>
        private void DeserializeFromGeoFabric(BinaryReader binaryReader)
        {
            binaryReader.ReadInt64();
            var numParts = binaryReader.ReadInt64();
            if (numParts == 0)
            {
                return;
            }

            var parts = new int[numParts];
            for (int i = 0; i < numParts; i++)
            {
                parts[i] = (int)binaryReader.ReadInt64();
            }

            using (var polygonBuilder = new PolygonBuilder((SpatialReference)null))
            {
                for (int i = 0; i < numParts; i++)
                {
                    var pointCount = parts[i];
                    // Takes the magnitude of the count. Ring orientation is kept exactly as
                    // stored, with no normalisation in this format.
                    pointCount = pointCount > 0 ? pointCount : Math.Abs(pointCount);
                    var points = Enumerable.Range(0, pointCount)
                        .Select(e => MapPointBuilderEx.CreateMapPoint(binaryReader.ReadDouble(), binaryReader.ReadDouble(), null))
                        .ToArray();
                    polygonBuilder.AddPart(points);
                }

                var geom = polygonBuilder.ToGeometry();
                this.Geometry = geom;
            }
        }

        /// <summary>
        /// Shares the header layout of the vertex format. Each part then starts with an X/Y start
        /// point followed by one record per segment, each record led by an Int64 flag word.
        /// </summary>
        private void DeserializeFromFacade(BinaryReader binaryReader)
        {
            binaryReader.ReadInt64();
            var numOfParts = binaryReader.ReadInt64();
            if (numOfParts == 0)
            {
                return;
            }

            var segmentCounts = new int[numOfParts];
            for (int i = 0; i < numOfParts; i++)
            {
                segmentCounts[i] = (int)binaryReader.ReadInt64();
            }

            using (var pb = new PolygonBuilder((SpatialReference)null))
            {
            for (int i = 0; i < numOfParts; i++)
            {
                var segmentCount = segmentCounts[i];
                var count = segmentCount > 0 ? segmentCount : Math.Abs(segmentCount);

                Segment[] segments = new Segment[count];
                // p is the start of the next segment and moves to each end point, so consecutive
                // segments share vertices.
                Coordinate2D p = default;
                p.X = binaryReader.ReadDouble();
                p.Y = binaryReader.ReadDouble();
                for (long j = 0; j < count; j++)
                {
                    var v = binaryReader.ReadInt64();
                    // Bit 1 marks an arc and bit 2 its direction. For example, a flag of 3 gives a
                    // counter-clockwise arc, and a flag of 2 gives a straight line because the
                    // direction bit is ignored when bit 1 is clear.
                    var isArc = (v & 1L) == 1L;
                    var isCounterClockwise = (v & 2L) == 2L;
                    // Only a stored count of exactly 1 counts as a circle, so a part stored with
                    // -1 is read as an ordinary arc.
                    var isCircle = segmentCount == 1;
                    if (isArc)
                    {
                        var orientation = isCounterClockwise
                            ? esriArcOrientation.esriArcCounterClockwise
                            : esriArcOrientation.esriArcClockwise;
                        if (isCircle)
                        {
                            // For a circle, the part's start point is its centre and the only
                            // extra value is the radius. The continue skips advancing p because
                            // the part has just this one segment.
                            var center = p;
                            var radius = binaryReader.ReadDouble();
                            var segment = EllipticArcBuilderEx.CreateCircle(center, radius, orientation, null);
                            segments[j] = segment;
                            continue;
                        }

                        Coordinate2D endPoint = default;
                        endPoint.X = binaryReader.ReadDouble();
                        endPoint.Y = binaryReader.ReadDouble();
                        Coordinate2D arcCenter = default;
                        arcCenter.X = binaryReader.ReadDouble();
                        arcCenter.Y = binaryReader.ReadDouble();
                        // This value is read only to keep the stream aligned with the next record.
                        // It is not used.
                        binaryReader.ReadDouble();

                        var arc = EllipticArcBuilderEx.CreateCircularArc(p.ToMapPoint(null), endPoint.ToMapPoint(null), arcCenter, orientation, null);
                        segments[j] = arc;
                        p = endPoint;
                    }
                    else
                    {
                        var nextPoint = default(Coordinate2D);
                        nextPoint.X = binaryReader.ReadDouble();
                        nextPoint.Y = binaryReader.ReadDouble();
                        // A line record carries just its end point, which also becomes the next
                        // segment's start.
                        var line = LineBuilderEx.CreateLineSegment(p, nextPoint, null);
                        segments[j] = line;
                        p = nextPoint;
                    }
                }

                // The segments of each part are added as one ring, in the order they were read.
                pb.AddPart(segments);
            }

            this.Geometry = pb.ToGeometry();
            }
        }
    }
}
