/*
 * Stores a polygon as a list of parts, each an array of segments joining consecutive input points,
 * and caches the flattened point array until a part is added. SetPoints turns a point array into
 * segments and hands them to AddPart, which clears the cache; Points rebuilds it through the
 * inherited GetPoints for each part.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SoldeVik.Algorithms.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Polygon2 : MultiPartGeometry
    {
        private List<Segment2[]> parts = new List<Segment2[]>();
        
        private MapPoint2[] points;
        
        public Polygon2()
        {
        }

        public Polygon2(MapPoint2[] points)
        {
            this.SetPoints(points);
        }

        public Polygon2(MapPoint2[][] parts)
        {
            foreach (MapPoint2[] part in parts)
            {
                this.SetPoints(part);
            }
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
            // n points give n − 1 segments and no closing segment is added, so a ring must repeat
            // its first point at the end to close; one point yields an empty part, and a null
            // array throws.
            for (int i = 0; i < points.Length - 1; i++)
            {
                MapPoint2 start = points[i];
                MapPoint2 end = points[i + 1];
                segments.Add(new LineData { StartPoint = start, EndPoint = end });
            }

            this.AddPart(segments.ToArray());
        }

        public override GeometryKind GeometryType
        {
            get { return GeometryKind.Polygon; }
        }

        public override int PointCount
        {
            // Each part of k segments counts k + 1 points: a square given as five points, first
            // repeated last, makes four segments and counts five.
            get { return this.parts.Sum(r => r.Length + 1); }
        }

        public override MapPoint2[] Points
        {
            get { return this.points = this.points ?? this.parts.SelectMany(this.GetPoints).ToArray(); }
        }

        public override int PartCount
        {
            get { return this.parts.Count; }
        }

        public override IReadOnlyList<Segment2[]> Parts
        {
            get { return this.parts; }
        }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            // Each line holds X,Y only, one point per line, formatted with the current culture.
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
        /// Create a polygon by deserializing the given byte buffer.
        /// </summary>
        internal static Polygon2 FromBytes(byte[] bytes)
        {
            if (bytes is null)
                return null;
            using (var stream = new System.IO.MemoryStream(bytes))
            using (var binaryReader = new System.IO.BinaryReader(stream))
            {
                return binaryReader.ReadPolygonSet();
            }
        }
        #endregion
    }
}
