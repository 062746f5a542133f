/*
 * Represents a polyline as a list of paths, each stored as a segment array. Point input becomes
 * segments that join consecutive points, with no closing segment. A flattened point array is built
 * lazily and cached until another path is added. FromBytes reads a polyline back from bytes
 * through a BinaryReader.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SoldeVik.Algorithms.Core.Utilities;

namespace SoldeVik.Algorithms.Core.Geometry
{
    public sealed class Polyline : MultiPart
    {
        private List<Segment[]> _parts = new List<Segment[]>();
        /// <summary>
        /// Cache behind Points, cleared by each call to AddPart.
        /// </summary>
        private Point[] _points;

        public Polyline()
        {
        }

        public Polyline(Point[] points)
        {
            AddPart(points);
        }

        public Polyline(Point[][] parts)
        {
            foreach (var part in parts)
            {
                AddPart(part);
            }
        }

        public void AddPart(Segment[] segments)
        {
            if (_parts == null)
            {
                _parts = new List<Segment[]>();
            }

            // The list keeps the caller's array itself, not a copy of it.
            _parts.Add(segments);

            _points = null;
        }


        public void AddPart(Point[] part)
        {
            var segments = new List<Segment>();
            // Here n points give n-1 segments, and a single point or an empty array adds a part
            // with no segments.
            for (var j = 0; j < part.Length - 1; j++)
            {
                var p1 = part[j];
                var p2 = part[j + 1];

                var segment = new LineSegment {StartPoint = p1, EndPoint = p2};

                segments.Add(segment);
            }

            AddPart(segments.ToArray());
        }

        public override GeometryType GeometryType
        {
            get { return GeometryType.Polyline; }
        }

        public override int PointCount
        {
            // Each path counts its segments plus one, so three segments count four points and an
            // empty path counts one.
            get { return _parts.Sum(p => p.Length + 1); }
        }


        public override Point[] Points
        {
            // Computed once through GetPoints and reused until AddPart resets it.
            get { return _points ?? (_points = _parts.SelectMany(GetPoints).ToArray()); }
        }

        public override int PartCount
        {
            get { return _parts.Count; }
        }

        public override IReadOnlyList<Segment[]> Parts
        {
            // Returns the internal list, so callers holding it also see parts added later.
            get { return _parts; }
        }

        public override string ToString()
        {
            var res = new StringBuilder();

            foreach (var point in Points)
            {
                res.Append(string.Format("({0:n2}, {1:n2}) ", point.X, point.Y));
            }

            return res.ToString();
        }

        internal static Polyline FromBytes(byte[] bytes)
        {
            // Null input yields null.
            if (bytes == null)
            {
                return null;
            }

            using (var ms = new MemoryStream(bytes))
            {
                using (var br = new BinaryReader(ms))
                {
                    return br.ReadPolyline();
                }
            }
        }
    }
}
