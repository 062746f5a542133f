/*
 * Provides the concrete shapes built on NativeGeometry: an axis-aligned box that reports itself as
 * a four-corner polygon, a point set, a single 3D point, and a polyline made of parts that are
 * arrays of start/end segments. Each shape answers ShapeType, PointCount and Points, so callers
 * can treat them alike. The polyline builds its parts either directly or from point rings, which
 * it splits into consecutive segments and closes when needed. It flattens the parts into points
 * through the base class helper and caches the result until a part is added. Points can be written
 * to bytes and polylines read from bytes through BinaryWriter and BinaryReader extension calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SoldeVik;
using SoldeVik.TelroDor.Internal;
using System.Xml.Serialization;
using System.IO;

#pragma warning disable 1591

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Holds the box as four independent bounds; the plain setters and constructor keep no ordering
    /// between MinX and MaxX or MinY and MaxY, and only ExpandBy's collapse rule stops it from
    /// inverting a range.
    /// </summary>
    internal sealed class Envelope2 : NativeGeometry
    {
        private double _minx, _miny, _maxx, _maxy;

        /// <summary>
        /// Arguments come as the x range and then the y range (minx, maxx, miny, maxy), not as two
        /// min values first, so swapping them silently builds a different box.
        /// </summary>
        public Envelope2(double minx, double maxx, double miny, double maxy)
        {
            MinX = minx;
            MaxX = maxx;
            MinY = miny;
            MaxY = maxy;
        }

        public double MinX { get { return _minx; } set { _minx = value; } }
        public double MinY { get { return _miny; } set { _miny = value; } }
        public double MaxX { get { return _maxx; } set { _maxx = value; } }
        public double MaxY { get { return _maxy; } set { _maxy = value; } }

        public override Stage ShapeType { get { return Stage.Polygon; } }
        public override int PointCount { get { return 4; } }
        /// <summary>
        /// Builds new corner points on every call, so changing them never moves the box; the
        /// corners run once around the box starting from the min-min corner.
        /// </summary>
        public override Point[] Points
        {
            get
            {
                return new Point[]
                    {
                        new Point(MinX, MinY),
                        new Point(MaxX, MinY),
                        new Point(MaxX, MaxY),
                        new Point(MinX, MaxY),
                    };
            }
        }


        /// <summary>
        /// Enlarges the box by the given values on each side. If a negative value would
        /// shrink the width or height of the box to zero or less, the corresponding range
        /// collapses to its center value, to avoid a degenerated box.
        /// </summary>
        /// <param name="w">Change on each side in width direction, positive values enlarge, negative values shrink the box.</param>
        /// <param name="h">Change on each side in height direction, positive values enlarge, negative values shrink the box.</param>
        /// <param name="asFactors">If true, w and h are scale factors of the current width and height.</param>
        public void ExpandBy(double w, double h, bool asFactors)
        {
            double xmin, ymin, xmax, ymax, x_range, y_range;
            xmin = MinX;
            ymin = MinY;
            xmax = MaxX;
            ymax = MaxY;
            x_range = xmax - xmin;
            y_range = ymax - ymin;

            // A factor f becomes a per-side offset of (f - 1) / 2 of the range: width 10 with f =
            // 2 gives w = 5, so the new width is 20, while f = 0.5 gives w = -2.5 and a width of
            // 5.
            if (asFactors)
            {
                w = (w - 1) * 0.5 * x_range;
                h = (h - 1) * 0.5 * y_range;
            }
            // Example: width 4 and w = -2 would leave a width of 0, so both bounds become the
            // center instead of crossing; w = -1 would instead leave a width of 2.
            if (w < 0 && x_range <= 2.0 * Math.Abs(w)) // i.e. width_new = width_old + 2 * w <= 0
                xmin = xmax = (xmin + xmax) * 0.5;
            else
            {
                xmin -= w;
                xmax += w;
            }
            if (h < 0.0 && y_range <= 2.0 * Math.Abs(h)) // i.e. height_new = height_old + 2 * h <= 0
                ymin = ymax = (ymin + ymax) * 0.5;
            else
            {
                ymin -= h;
                ymax += h;
            }

            MinX = xmin;
            MaxX = xmax;
            MinY = ymin;
            MaxY = ymax;
        }
    }

    internal sealed class PointSet : NativeGeometry
    {
        private Point[] _points;

        /// <summary>
        /// Keeps the caller's array itself, so later changes to that array show up in Points and
        /// PointCount, and Points hands back that same array.
        /// </summary>
        public PointSet(Point[] points)
        {
            _points = points;
        }

        public override Stage ShapeType { get { return Stage.Multipoint; } }
        public override int PointCount { get { return _points.Length; } }
        public override Point[] Points { get { return _points; } }
    }

    internal sealed class Point : NativeGeometry
    {
        /// <summary>
        /// Z stays 0 unless the three-argument constructor or the setter gives it a value.
        /// </summary>
        private double _x, _y, _z;

        public Point() { }

        public Point(double x, double y) { _x = x; _y = y; }

        public Point(double x, double y, double z) { _x = x; _y = y; _z = z; }

        public double X { get { return _x; } set { _x = value; } }
        public double Y { get { return _y; } set { _y = value; } }
        public double Z { get { return _z; } set { _z = value; } }

        public override Stage ShapeType
        {
            get
            {
                return Stage.Point;
            }
        }

        public override int PointCount
        {
            get
            {
                return 1;
            }
        }

        public override Point[] Points
        {
            get
            {
                // The single-element array holds this instance itself, so editing the point
                // through Points moves this point.
                return new Point[] { this };
            }
        }

        /// <summary>
        /// Serializes the point with the WriteEntry extension on BinaryWriter and returns the
        /// stream's contents as a new array.
        /// </summary>
        internal byte[] ToBytes()
        {
            MemoryStream stream = new MemoryStream();
            try
            {
                BinaryWriter writer = new BinaryWriter(stream);
                try
                {
                    writer.WriteEntry(this);
                    // The bytes are copied out here, inside the inner try, before the finally
                    // blocks dispose the writer and then the stream; disposing the BinaryWriter
                    // also closes the stream, so the outer Dispose repeats a close that
                    // MemoryStream allows.
                    return stream.ToArray();
                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
                }
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Stores a polyline as a list of parts, each an array of segments, and derives its rings,
    /// flattened points and counts from that list.
    /// </summary>
    internal sealed class PolylineGeometry : GeometryBase
    {
        private List<Part[]> sublists = new List<Part[]>();
        /// <summary>
        /// Cache for Points; AddPart resets it to null so that the next read rebuilds it from every
        /// part.
        /// </summary>
        private Point[] _value;

        private readonly Stage _shapetype = Stage.Polyline;

        public PolylineGeometry() : base()
        {
        }

        public PolylineGeometry(Point[] value) : base()
        {
            AddRing(value);
        }

        public PolylineGeometry(Point[][] vertexArray)
        {
            foreach (Point[] v in vertexArray)
                AddRing(v);
        }

        public PolylineGeometry(Part[] value)
        {
            AddPart(value);
        }

        public PolylineGeometry(IReadOnlyList<Part[]> values)
        {
            foreach (Part[] value in values)
                AddPart(value);
        }

        public Point[][] Rings
        {
            get
            {
                // Converts each part to its vertex list on every read; unlike Points, this result
                // is not cached.
                return sublists.Select(new Func<Part[], Point[]>(this.convert)).ToArray();
            }
        }

        public void AddPart(Part[] newPart)
        {
            if (sublists == null)
                sublists = new List<Part[]>();

            sublists.Add(newPart);
            _value = null;
        }

        /// <summary>
        /// Turns n points into n - 1 consecutive segments and adds a closing segment from the last
        /// point back to the first when they differ in X, Y or Z. Example: A, B, C gives AB, BC,
        /// CA, and A, B, C, A also gives AB, BC, CA with no extra segment.
        /// </summary>
        public void AddRing(Point[] ring)
        {
            List<Part> segments = new List<Part>();
            for (int index = 0; index < ring.Length - 1; index++)
            {
                LineSegmentData segment = new LineSegmentData();
                segment.Start = ring[index];
                segment.End = ring[index + 1];
                segments.Add(segment);
            }

            Point first = ring[0];
            Point last = ring[ring.Length - 1];
            // Coordinates are compared exactly, so a ring whose end point differs from its start
            // only by rounding still gets a closing segment.
            if (first.X != last.X || first.Y != last.Y || first.Z != last.Z)
            {
                LineSegmentData closing = new LineSegmentData();
                closing.Start = last;
                closing.End = first;
                segments.Add(closing);
            }

            AddPart(segments.ToArray());
        }

        public override Stage ShapeType { get => _shapetype; }

        public override int PointCount
        {
            get
            {
                // Counts each part's segments plus one end point, matching how EnumeratePartPoints
                // yields every start and then the last end: a ring A, B, C stored as three
                // segments counts 4.
                return sublists.Sum(x => x.Length) + sublists.Count;
            }
        }

        public override Point[] Points
        {
            get
            {
                // Flattens all parts in order into one array, so where one part ends and the next
                // begins cannot be told from the result alone.
                if (_value == null)
                    _value = sublists.SelectMany(new Func<Part[], IEnumerable<Point>>(EnumeratePartPoints)).ToArray();

                return _value;
            }
        }

        public override IReadOnlyList<Part[]> Parts
        {
            get
            {
                return sublists;
            }
        }

        public override int PartCount
        {
            get
            {
                return sublists.Count;
            }
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Writes only X and Y of each flattened point as "x,y " pairs with a trailing space; Z
            // is dropped and the numbers are formatted with the current culture.
            Point[] points = Points;
            for (int index = 0; index < points.Length; ++index)
            {
                Point vertex = points[index];
                stringBuilder.Append(string.Format("{0},{1} ", vertex.X, vertex.Y));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns null for a null array; otherwise the ReadZgWithIndices extension on BinaryReader
        /// builds the polyline from the bytes, and the reader and stream are disposed whether it
        /// succeeds or throws.
        /// </summary>
        internal static PolylineGeometry FromBytes(byte[] b)
        {
            if (b == null)
                return null;
            MemoryStream memoryStream = new MemoryStream(b);
            try
            {
                BinaryReader reader = new BinaryReader(memoryStream);
                try
                {
                    return reader.ReadZgWithIndices();
                }
                finally
                {
                    if (reader != null)
                        reader.Dispose();
                }
            }
            finally
            {
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        /// <summary>
        /// Named method behind the Func used by Rings, returning one part's vertices as an array.
        /// </summary>
        private Point[] convert(Part[] p)
        {
            return EnumeratePartPoints(p).ToArray();
        }
    }
}
