/*
 * Reads and writes ArcGIS geometries as raw streams of X,Y double pairs, and the written output
 * carries no counts or type tags. Reading builds the result step by step in the Geometry property:
 * Read either starts an outer ring or appends a hole, depending on the sign of its count.
 * ReadFooter drives a sequence of such rings plus a block of hole polygons, then fixes the
 * orientation. Because several readers replace or extend Geometry, the order of the calls decides
 * the final shape.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SerializableGeometry : IBinarySerializable, IBinaryFlagReader
    {
        private ArcGIS.Core.Geometry.Geometry _geometry;

        public SerializableGeometry(ArcGIS.Core.Geometry.Geometry g)
        {
            this.Geometry = g;
        }

        public SerializableGeometry()
        {
        }

        public ArcGIS.Core.Geometry.Geometry Geometry
        {
            get { return this._geometry; }
            private set { this._geometry = value; }
        }

        /// <summary>
        /// A positive count starts a new polygon from |count| points and replaces Geometry; a
        /// negative count reads a ring that is appended to the existing polygon. Each point uses
        /// two doubles, X then Y, so a count of -4 reads 64 bytes.
        /// </summary>
        public void Read(BinaryReader reader, int count)
        {
            var pointCount = Math.Abs(count);
            var points = Enumerable.Range(0, pointCount)
                .Select(i => MapPointBuilderEx.CreateMapPoint(reader.ReadDouble(), reader.ReadDouble(), null))
                .ToArray();
            var polygon = PolygonBuilderEx.CreatePolygon(points, null);
            // Outer rings are forced to positive area, and the ring is reversed when it comes in
            // negative.
            if (count > 0)
            {
                if (polygon.Area < 0)
                    polygon = GeometryEngine.Instance.ReverseOrientation(polygon) as Polygon;
                this.Geometry = polygon;
                return;
            }

            // Appended rings are forced to non-positive area, and this path needs Geometry to
            // already hold a polygon from an earlier positive read.
            if (polygon.Area > 0)
                polygon = GeometryEngine.Instance.ReverseOrientation(polygon) as Polygon;
            var builder = new PolygonBuilderEx(this.Geometry as Polygon);
            builder.AddParts(polygon.Parts);
            this.Geometry = builder.ToGeometry();
        }

        /// <summary>
        /// Polygon parts are written one after another as separate rings, and nothing marks where a
        /// ring ends, so a reader must get the ring sizes from elsewhere. Geometry types other than
        /// the four listed write nothing.
        /// </summary>
        public void Write(BinaryWriter writer)
        {
            var t = this.Geometry.GeometryType;
            switch (t)
            {
                case GeometryType.Point:
                case GeometryType.Multipoint:
                case GeometryType.Polyline:
                    WritePoints(this.Geometry, writer);
                    break;
                case GeometryType.Polygon:
                    var parts = ((Multipart)this.Geometry).Parts.Select(part => PolygonBuilderEx.CreatePolygon(part, null));
                    foreach (var part in parts)
                    {
                        WritePoints(part, writer);
                    }
                    break;
            }
        }

        /// <summary>
        /// Unlike Write, a polygon here is written in a single pass over all of its points.
        /// </summary>
        public void WriteGeometryBody(BinaryWriter writer)
        {
            var t = this.Geometry.GeometryType;
            switch (t)
            {
                case GeometryType.Point:
                case GeometryType.Multipoint:
                case GeometryType.Polyline:
                case GeometryType.Polygon:
                    WritePoints(this.Geometry, writer);
                    break;
            }
        }

        /// <summary>
        /// Replaces Geometry with a point built from the next two doubles.
        /// </summary>
        public void ReadHeader(BinaryReader reader)
        {
            double x = reader.ReadDouble();
            double y = reader.ReadDouble();
            this.Geometry = MapPointBuilderEx.CreateMapPoint(x, y, null);
        }

        public void ReadCoordinates(BinaryReader reader, int count)
        {
            var coordinates = Enumerable.Range(0, count)
                .Select(i => new Coordinate2D(reader.ReadDouble(), reader.ReadDouble()))
                .ToArray();
            this.Geometry = SingletonHolder1594.fexa(coordinates, null);
        }

        public void ReadFooter(BinaryReader reader)
        {
            // The first ring's signed size is stored as Int64 and truncated to int; its sign then
            // picks outer ring or hole inside Read.
            int ringSize = (int)reader.ReadInt64();
            this.Read(reader, ringSize);
            long holeCount = reader.ReadInt64();
            long ringCount = reader.ReadInt64();
            if (holeCount > 0)
            {
                var holes = new List<ArcGIS.Core.Geometry.Geometry>();
                for (int i = 0; i < holeCount; i++)
                {
                    // Each hole polygon carries its own Int64 point count.
                    holes.Add(this.ReadPolygon(reader));
                }

                var union = GeometryEngine.Instance.Union(holes);
                var merged = PolygonBuilderEx.CreatePolygon(((Multipart)InstanceHolder33411.dtvy(GeometryEngine.Instance, union)).Parts, null);
                // The merged holes are forced to non-positive area before they are combined with
                // the current polygon.
                if (merged.Area > 0)
                    merged = GeometryEngine.Instance.ReverseOrientation(merged) as Polygon;
                this.Geometry = SingletonHolder1644.fexi((Polygon)this.Geometry, merged);
                // Holes count toward ringCount, so they are subtracted here: a ringCount of 5 with
                // a holeCount of 2 leaves 3 more rings to read below.
                ringCount -= holeCount;
            }

            for (int k = 0; k < ringCount; k++)
            {
                ringSize = (int)reader.ReadInt64();
                this.Read(reader, ringSize);
            }

            // area is captured before any near-zero replacement, so the reverse check below still
            // uses this original value.
            double area = (this.Geometry as Polygon).Area;
            if (Math.Abs(area) < 1e-12)
                this.Geometry = InstanceHolder259.ebbq(InstanceHolder28411.dtsc(this.Geometry));
            if (area < 0)
                this.Geometry = GeometryEngine.Instance.ReverseOrientation(this.Geometry as Multipart);
            // Simplification runs only when holes were merged.
            if (holeCount > 0)
                this.Geometry = GeometryEngine.Instance.SimplifyAsFeature(this.Geometry, true);
        }

        /// <summary>
        /// Unsupported types yield an empty sequence, so the writers emit nothing for them.
        /// </summary>
        private static IEnumerable<MapPoint> GetPoints(ArcGIS.Core.Geometry.Geometry geometry)
        {
            var t = geometry.GeometryType;
            switch (t)
            {
                case GeometryType.Point:
                    return new[] { (MapPoint)geometry };
                case GeometryType.Multipoint:
                    return ((Multipoint)geometry).Points;
                case GeometryType.Polyline:
                case GeometryType.Polygon:
                    return ((Multipart)geometry).Points;
                default:
                    return Enumerable.Empty<MapPoint>();
            }
        }

        private static void WritePoints(ArcGIS.Core.Geometry.Geometry geometry, BinaryWriter writer)
        {
            foreach (var p in GetPoints(geometry))
            {
                writer.Write(p.X);
                writer.Write(p.Y);
            }
        }

        private Polygon ReadPolygon(BinaryReader reader)
        {
            // The sign of the stored count is ignored, and the ring is always returned with
            // non-negative area.
            var count = Math.Abs((int)reader.ReadInt64());
            var points = Enumerable.Range(0, count)
                .Select(i => MapPointBuilderEx.CreateMapPoint(reader.ReadDouble(), reader.ReadDouble(), null));
            var polygon = PolygonBuilderEx.CreatePolygon(points, null);
            if (polygon.Area < 0)
                polygon = GeometryEngine.Instance.ReverseOrientation(polygon) as Polygon;
            return polygon;
        }

        /// <summary>
        /// This interface overload is not supported and always throws the exception that the call
        /// produces.
        /// </summary>
        void IBinaryFlagReader.Read(BinaryReader reader, bool flag)
        {
            throw InstanceHolder2667.csdw();
        }
    }
}
