/*
 * Stores a polyline as a list of segment-array parts, built from ready segments through AddPart or
 * from point arrays through SetPoints, and caches the flattened point array until another part is
 * added. Points and PointParts both draw on the inherited GetPoints, the first flattened across
 * all parts and the second as one array per part. FromBytes reads a buffer with the
 * ReadMultiPolygon reader extension.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SoldeVik.Algorithms.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Polyline2 : MultiPartGeometry
    {
        private readonly GeometryKind geometryType = GeometryKind.Polyline;

        private List<Segment2[]> parts = new List<Segment2[]>();

        private MapPoint2[] points;

        public Polyline2()
        {
        }

        public Polyline2(MapPoint2[] points)
        {
            this.SetPoints(points);
        }

        public Polyline2(MapPoint2[][] parts)
        {
            foreach (MapPoint2[] part in parts)
            {
                this.SetPoints(part);
            }
        }

        public Polyline2(Segment2[] segments)
        {
            this.AddPart(segments);
        }

        /// <summary>
        /// Parts are added in the list's order, each segment array kept by reference.
        /// </summary>
        public Polyline2(IReadOnlyList<Segment2[]> parts)
        {
            foreach (Segment2[] part in parts)
            {
                this.AddPart(part);
            }
        }

        public MapPoint2[][] PointParts
        {
            // Not cached: each read builds new arrays for every part.
            get { return this.parts.Select(this.GetPartPoints).ToArray(); }
        }

        public void AddPart(Segment2[] segments)
        {
            this.parts = this.parts ?? new List<Segment2[]>();
            this.parts.Add(segments);
            this.points = null;
        }

        public void SetPoints(MapPoint2[] points)
        {
            var segments = new List<Segment2>();
            for (int i = 0; i < points.Length - 1; i++)
            {
                MapPoint2 start = points[i];
                MapPoint2 end = points[i + 1];
                segments.Add(new LineData { StartPoint = start, EndPoint = end });
            }

            // An empty array throws here, since points[0] does not exist.
            MapPoint2 first = points[0];
            MapPoint2 last = points[points.Length - 1];
            // When the last point differs from the first in any of X, Y or Z, a closing segment
            // from last back to first is appended, so [A, B, C] yields A–B, B–C, C–A, while [A, B,
            // C, A] yields the same three segments; a single point yields none.
            if (first.X != last.X || first.Y != last.Y || first.Z != last.Z)
            {
                segments.Add(new LineData { StartPoint = last, EndPoint = first });
            }

            this.AddPart(segments.ToArray());
        }

        public override GeometryKind GeometryType
        {
            get { return this.geometryType; }
        }

        public override int PointCount
        {
            // Counts segments plus one per part, matching k + 1 points for a part of k segments;
            // for the closed triangle above that is 3 + 1 = 4.
            get { return this.parts.Sum(p => p.Length) + this.parts.Count; }
        }

        public override MapPoint2[] Points
        {
            get { return this.points = this.points ?? this.parts.SelectMany(this.GetPoints).ToArray(); }
        }

        public override IReadOnlyList<Segment2[]> Parts
        {
            get { return this.parts; }
        }

        public override int PartCount
        {
            get { return this.parts.Count; }
        }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            var points = this.Points;
            for (int i = 0; i < points.Length; i++)
            {
                var point = points[i];
                stringBuilder.AppendLine(string.Format("{0},{1}", point.X, point.Y));
            }

            return stringBuilder.ToString();
        }

        #region Serialization
        /// <summary>
        /// Create a polyline by deserializing the given byte buffer.
        /// </summary>
        internal static Polyline2 FromBytes(byte[] bytes)
        {
            if (bytes is null)
                return null;
            using (var stream = new System.IO.MemoryStream(bytes))
            using (var binaryReader = new System.IO.BinaryReader(stream))
            {
                return binaryReader.ReadMultiPolygon();
            }
        }
        #endregion

        private MapPoint2[] GetPartPoints(Segment2[] part)
        {
            return this.GetPoints(part).ToArray();
        }
    }
}
