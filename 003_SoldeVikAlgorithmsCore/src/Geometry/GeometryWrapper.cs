using System;
using System.IO;
using System.Linq;
using SoldeVik.Algorithms.Core.Utilities;

namespace SoldeVik.Algorithms.Core.Geometry
{
    /// <summary>
    /// Holds a geometry of this library and reads it from, or writes it to, the engine's streams of X/Y doubles.
    /// </summary>
    public sealed class GeometryWrapper : IXTGeometry, IXTGeometry2
    {
        public GeometryWrapper()
        {
        }

        public GeometryWrapper(Geometry geometry)
        {
            Geometry = geometry;
        }

        public Geometry Geometry { get; private set; }

        /// <summary>
        /// Writes every vertex, part by part.
        /// </summary>
        public void Serialize(BinaryWriter binaryWriter)
        {
            foreach (var point in Geometry.Points)
                binaryWriter.Write(point);
        }

        /// <summary>
        /// Reads |count| points as a ring and adds it to the polygon held (the first starts it): a positive count is an outer ring, a negative one a hole.
        /// </summary>
        public void Deserialize(BinaryReader binaryReader, int count)
        {
            var ring = ReadPoints(binaryReader, Math.Abs(count));
            if (Geometry is Polygon polygon)
                polygon.AddPart(ring);
            else
                Geometry = new Polygon(ring);
        }

        /// <summary>
        /// Reads count points as a path and appends it to the polyline held.
        /// </summary>
        public void DeserializePath(BinaryReader binaryReader, int count)
        {
            var polyline = Geometry as Polyline ?? new Polyline();
            polyline.AddPart(ReadPoints(binaryReader, count));
            Geometry = polyline;
        }

        public void DeserializePoint(BinaryReader binaryReader)
        {
            Geometry = binaryReader.ReadPoint();
        }

        /// <summary>
        /// The outer ring (Int64 count, points), the hole count, the count of the rings that follow
        /// (holes included), then those rings with their own counts, holes first.
        /// </summary>
        public void DeserializePolygon(BinaryReader binaryReader)
        {
            Deserialize(binaryReader, (int)binaryReader.ReadInt64());
            binaryReader.ReadInt64(); // the hole count: holes come first among the rings that follow
            var remainingCount = binaryReader.ReadInt64();
            for (var i = 0; i < remainingCount; i++)
            {
                var count = (int)binaryReader.ReadInt64();
                ((Polygon)Geometry).AddPart(ReadPoints(binaryReader, Math.Abs(count)));
            }
        }

        /// <summary>
        /// Skips the record id, then reads a polygon of straight segments or of segments and arcs.
        /// </summary>
        public void Deserialize(BinaryReader binaryReader, bool useDensify)
        {
            binaryReader.ReadInt64();
            Geometry = useDensify ? binaryReader.ReadLinearPolygon() : binaryReader.ReadNonLinearPolygon();
        }

        private static Point[] ReadPoints(BinaryReader binaryReader, int count)
        {
            return Enumerable.Range(0, count).Select(i => binaryReader.ReadPoint()).ToArray();
        }
    }
}
