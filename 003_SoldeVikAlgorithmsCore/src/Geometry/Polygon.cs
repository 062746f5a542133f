/*
 * Represents a polygon as a list of rings, each stored as an array of segments. Point-array input
 * becomes line segments that join consecutive points, and a closing segment is added when the
 * first and last points differ. A flattened point array is built lazily from all rings and cached
 * until another ring is added. FromBytes rebuilds a polygon from a byte array through a
 * BinaryReader.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SoldeVik.Algorithms.Core.Utilities;

namespace SoldeVik.Algorithms.Core.Geometry
{
    public sealed class Polygon : MultiPart
    {
        private List<Segment[]> _parts = new List<Segment[]>();
        /// <summary>
        /// Cache behind Points; AddPart sets it back to null so the next read rebuilds it.
        /// </summary>
        private Point[] _points;
        public override GeometryType GeometryType { get; } = GeometryType.Polygon;

        public Polygon()
        {
        }

        public Polygon(Point[] points)
        {
            AddPart(points);
        }

        public Polygon(Point[][] parts)
        {
            foreach (var part in parts)
            {
                AddPart(part);
            }
        }

        public Polygon(Segment[] segments)
        {
            AddPart(segments);
        }

        public Polygon(IReadOnlyList<Segment[]> parts)
        {
            foreach (var segments in parts)
            {
                AddPart(segments);
            }
        }

        public Point[][] PartPoints
        {
            get
            {
                // Rebuilds the point arrays for every ring on each read and does not use the
                // _points cache.
                return _parts.Select(part => GetPoints(part).ToArray()).ToArray();
            }
        }

        public void AddPart(Segment[] segments)
        {
            if (_parts == null)
            {
                _parts = new List<Segment[]>();
            }

            // The list keeps the caller's array itself, so later changes to that array show up in
            // this polygon.
            _parts.Add(segments);

            _points = null;
        }

        public void AddPart(Point[] part)
        {
            var segments = new List<Segment>();
            // A part of n points yields n-1 segments here; four points give three segments before
            // the closing check.
            for (var j = 0; j < part.Length - 1; j++)
            {
                var p1 = part[j];
                var p2 = part[j + 1];

                var segment = new LineSegment {StartPoint = p1, EndPoint = p2};

                segments.Add(segment);
            }

            // The code compares part[0] with the last element, so the part must hold at least one
            // point or this index throws.
            var lastPoint = part[0];
            var firstPoint = part[part.Length - 1];
            // The comparison is exact on X, Y and Z. For A,B,C the result is A-B, B-C and a
            // closing C-A. For A,B,C,A the ring is already closed, so no duplicate segment is
            // added. Nearly equal coordinates still get a closing segment.
            if (lastPoint.X != firstPoint.X || lastPoint.Y != firstPoint.Y || lastPoint.Z != firstPoint.Z)
            {
                var s = new LineSegment {StartPoint = firstPoint, EndPoint = lastPoint};
                segments.Add(s);
            }

            AddPart(segments.ToArray());
        }

        public override int PointCount
        {
            // Counts one point per segment plus one per ring, so a closed triangle ring of three
            // segments counts four.
            get { return _parts.Sum(x => x.Length) + _parts.Count; }
        }

        public override Point[] Points
        {
            get
            {
                // Built once by running GetPoints over every ring, then reused until AddPart
                // clears it.
                return _points ?? (_points = _parts.SelectMany(GetPoints).ToArray());
            }
        }

        public override IReadOnlyList<Segment[]> Parts
        {
            // Returns the internal list itself, typed as read-only.
            get { return _parts; }
        }

        public override int PartCount
        {
            get { return _parts.Count; }
        }

        public override string ToString()
        {
            var res = new StringBuilder();

            foreach (var point in Points)
            {
                // The n2 format gives two decimals with group separators in the current culture,
                // and Z is left out.
                res.Append(string.Format("({0:n2}, {1:n2}) ", point.X, point.Y));
            }

            return res.ToString();
        }

        internal static Polygon FromBytes(byte[] bytes)
        {
            // Null input gives null rather than an exception.
            if (bytes == null)
            {
                return null;
            }

            using (var ms = new MemoryStream(bytes))
            {
                using (var br = new BinaryReader(ms))
                {
                    return br.ReadPolygon();
                }
            }
        }
    }
}
