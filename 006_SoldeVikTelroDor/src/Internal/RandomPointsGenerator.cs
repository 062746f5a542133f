/*
 * Holds two wrappers around a codec object and a set of geometry helpers. NativeIntListReader and
 * NativeDeserializer each create their own codec and register a callback. They feed it bytes
 * through Process, then fetch a byte buffer and read it back as 8-byte integers or into a new
 * ISerializable, and hand the codec to CodecRegistry.Release when done. TriangleInterpolator finds
 * a height on the plane through three 3D points. EnvelopeBounds, NodeList and QuadNode form a
 * quadtree that files items by their Settings rectangle and answers rectangle queries, with a
 * tolerance that loosens containment tests.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class NativeIntListReader : IDisposable
    {
        /// <summary>
        /// Kept in a field so the delegate handed to the codec stays referenced for as long as this
        /// reader does.
        /// </summary>
        private Codec.HandleCallback callback;

        /// <summary>
        /// Callback registered with the codec; it always answers with a zero handle.
        /// </summary>
        private nint EmptyHandler()
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the codec exists when the
        /// callback is set on it.
        /// </summary>
        private Codec codec = SingletonHolder5194.Create(7);

        /// <summary>
        /// Registers the callback once, for the Default format; Process and ReadIntegers use that
        /// same format.
        /// </summary>
        public NativeIntListReader()
        {
            callback = new Codec.HandleCallback(EmptyHandler);
            SingletonHolder5204.SetCallback(codec, ExportFormat.Default, callback);
        }

        /// <summary>
        /// Forwards the bytes and context to this reader's codec under the Default format and
        /// returns the codec's int result unchanged.
        /// </summary>
        public int Process(byte[] b, Codec.CodecContext k)
        {
            return SingletonHolder5214.Process(codec, b, ExportFormat.Default, k);
        }

        /// <summary>
        /// Fetches the codec's Default-format output and reads it as consecutive 8-byte integers;
        /// returns null when the fetch returns null.
        /// </summary>
        public List<int> ReadIntegers()
        {
            byte[] bytes = SingletonHolder5234.Fetch(codec, ExportFormat.Default, null);
            if (bytes == null)
            {
                return null;
            }
            BinaryReader br = SingletonHolder4082.CreateReader(ByteUtil.ToStream(bytes));
            // Only whole 8-byte values are read: a 20-byte buffer gives a count of 2 and its last
            // 4 bytes are skipped, and an empty buffer gives an empty list.
            int count = bytes.Length / 8;
            List<int> list = new List<int>(count);
            for (int i = 0; i < count; i++)
            {
                // Each value is read as a 64-bit integer and cast to int.
                list.Add((int)SingletonHolder2774.ReadInt64(br));
            }
            return list;
        }

        /// <summary>
        /// Hands the codec created at construction back to CodecRegistry.
        /// </summary>
        public void Dispose()
        {
            CodecRegistry.Release(codec);
        }
    }

    /// <summary>
    /// Follows the same pattern as NativeIntListReader but uses the Object format and a codec
    /// created with 3. The caller supplies the callback and calls Release, since this class has no
    /// Dispose.
    /// </summary>
    internal sealed class NativeDeserializer
    {
        public void RegisterCallback(Codec.HandleCallback b)
                => SingletonHolder5204.SetCallback(codec, ExportFormat.Object, b);
        public int Process(byte[] b, Codec.CodecContext k)
                => SingletonHolder5214.Process(codec, b, ExportFormat.Object, k);


        /// <summary>
        /// Fetches Object-format bytes for context k, creates an instance of type b and lets it
        /// read itself from those bytes through DeserializeFooter; returns null when nothing is
        /// fetched.
        /// </summary>
        public ISerializable Deserialize(Type b, Codec.CodecContext k)
        {
            byte[] x = SingletonHolder5234.Fetch(codec, ExportFormat.Object, k);

            if (x == null)
                return null;

            BinaryReader reader = SingletonHolder4082.CreateReader(ByteUtil.ToStream(x));
            // If the created object is not an ISerializable, the as cast yields null and the
            // DeserializeFooter call below throws NullReferenceException.
            ISerializable result = SharedInstanceHolder025.CreateInstance(b) as ISerializable;
            result.DeserializeFooter(reader);

            return result;
        }
        public void Release() => CodecRegistry.Release(codec);
        /// <summary>
        /// Declared last but, as a field initializer, still created before any method can run.
        /// </summary>
        private Codec codec = SingletonHolder5194.Create(3);
    }

    internal static class TriangleInterpolator
    {
        /// <summary>
        /// Treats the first three points as a plane and returns its Z at location's X and Y; any
        /// later points are ignored, and fewer than three throws ArgumentException.
        /// </summary>
        public static double InterpolateHeight(IReadOnlyList<Point3D> points, Point2D location)
        {
            if (points.Count < 3)
            {
                throw new ArgumentException("[MK]不支持两对以上的顶点，请删除多余的顶点。", StringDecoder.Decode("", 57678));
            }

            Point3D first = points[0];
            Point3D second = points[1];
            Point3D third = points[2];

            Point3D edge1 = new Point3D();
            edge1.X = second.X - first.X;
            edge1.Y = second.Y - first.Y;
            edge1.Z = second.Z - first.Z;

            Point3D edge2 = new Point3D();
            edge2.X = third.X - first.X;
            edge2.Y = third.Y - first.Y;
            edge2.Z = third.Z - first.Z;

            // The cross product of the two edges gives the plane normal. Example: points (0,0,0),
            // (1,0,1), (0,1,2) give edges (1,0,1) and (0,1,2) and normal (-1,-2,1).
            Point3D normal = new Point3D();
            normal.X = edge1.Y * edge2.Z - edge1.Z * edge2.Y;
            normal.Y = -edge1.X * edge2.Z + edge1.Z * edge2.X;
            normal.Z = edge1.X * edge2.Y - edge1.Y * edge2.X;

            // A zero Z component means the points lie in a vertical plane or on one line, so no
            // single height exists; the mean of the three Z values is returned instead.
            if (normal.Z == 0d)
            {
                return (first.Z + second.Z + third.Z) / 3d;
            }
            // Solves normal·(p − first) = 0 for Z. With the normal above and location (0.5,0.5): 0
            // − (−0.5 − 1)/1 = 1.5, matching the plane z = x + 2y.
            return first.Z - (normal.X * (location.X - first.X) + normal.Y * (location.Y - first.Y)) / normal.Z;
        }
    }

    internal class Point2D
    {
        private double x;
        private double y;
        public double X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }
        public double Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }
    }

    /// <summary>
    /// Adds Z to Point2D, so a Point3D can be passed wherever only X and Y are read.
    /// </summary>
    internal sealed class Point3D : Point2D
    {
        private double z;
        public double Z
        {
            get
            {
                return z;
            }
            set
            {
                z = value;
            }
        }
    }

    /// <summary>
    /// Axis-aligned rectangle used both as an item extent and as a quadtree cell; values are stored
    /// exactly as given, without reordering.
    /// </summary>
    public sealed class EnvelopeBounds
    {
        private double xMin;
        private double yMin;
        private double xMax;
        private double yMax;
        public EnvelopeBounds(ArcGIS.Core.Geometry.Envelope envelope)
            : this(envelope.XMin, envelope.YMin, envelope.XMax, envelope.YMax)
        {
        }

        public EnvelopeBounds(double minX, double minY, double maxX, double maxY)
        {
            MinX = minX;
            MinY = minY;
            MaxX = maxX;
            MaxY = maxY;
        }
        public double MinX
        {
            get
            {
                return xMin;
            }
            set
            {
                xMin = value;
            }
        }
        public double MinY
        {
            get
            {
                return yMin;
            }
            set
            {
                yMin = value;
            }
        }
        public double MaxX
        {
            get
            {
                return xMax;
            }
            set
            {
                xMax = value;
            }
        }
        public double MaxY
        {
            get
            {
                return yMax;
            }
            set
            {
                yMax = value;
            }
        }
        public double Width
        {
            get
            {
                return this.MaxX - this.MinX;
            }
        }
        public double Height
        {
            get
            {
                return this.MaxY - this.MinY;
            }
        }
        /// <summary>
        /// True only when both Width and Height are zero, i.e. a single point; a horizontal or
        /// vertical segment is not empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return this.Width == 0d && this.Height == 0d;
            }
        }
        /// <summary>
        /// Rejects only on strict separation, so rectangles sharing an edge or corner count as
        /// intersecting: (0,0,1,1) and (1,1,2,2) return true.
        /// </summary>
        public static bool Intersects(EnvelopeBounds first, EnvelopeBounds second)
        {
            if (first.MinX > second.MaxX || first.MinY > second.MaxY || first.MaxX < second.MinX)
                return false;
            return !(first.MaxY < second.MinY);
        }
    }

    /// <summary>
    /// Quadtree front: one root node covering bounds, with tolerance passed down to every node it
    /// creates; Insert, Query, Visit and Count delegate to the root.
    /// </summary>
    public sealed class NodeList<T> where T : IHasSettings
    {
        private QuadNode<T> root;
        private EnvelopeBounds bounds;
        public NodeList(EnvelopeBounds bounds, double tolerance)
        {
            this.bounds = bounds;
            this.root = new QuadNode<T>(this.bounds, tolerance);
        }
        public EnvelopeBounds Bounds
        {
            get
            {
                return this.bounds;
            }
        }
        public int Count
        {
            get
            {
                return this.root.Count;
            }
        }
        public void Insert(T item)
        {
            this.root.Insert(item);
        }
        public List<T> Query(EnvelopeBounds area)
        {
            return this.root.Query(area);
        }
        public void Visit(NodeVisitor visitor)
        {
            this.root.Visit(visitor);
        }
        /// <summary>
        /// Called once per node, parent before its children, by Visit.
        /// </summary>
        public delegate void NodeVisitor(QuadNode<T> obj);
    }

    /// <summary>
    /// Quadtree node. Items go to the deepest child whose bounds contain their Settings rectangle;
    /// items that straddle children stay in this node's Items list.
    /// </summary>
    public sealed class QuadNode<T> where T : IHasSettings
    {
        private double tolerance;
        private EnvelopeBounds bounds;
        private List<T> items = new List<T>();
        private List<QuadNode<T>> children = new List<QuadNode<T>>(4);
        public QuadNode(EnvelopeBounds bounds, double tolerance)
        {
            this.bounds = bounds;
            this.tolerance = tolerance;
        }
        /// <summary>
        /// True when the bounds are zero-size or the node has no children; items stored directly
        /// here are not counted.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return this.bounds.IsEmpty || this.children.Count == 0;
            }
        }
        public EnvelopeBounds Bounds
        {
            get
            {
                return this.bounds;
            }
        }
        /// <summary>
        /// Recursive total of this node's items plus every descendant's items.
        /// </summary>
        public int Count
        {
            get
            {
                int count = 0;
                foreach (QuadNode<T> child in this.children)
                {
                    count += child.Count;
                }
                count += this.Items.Count;
                return count;
            }
        }
        public List<T> AllItems
        {
            get
            {
                List<T> result = new List<T>();
                foreach (QuadNode<T> child in this.children)
                {
                    result.AddRange(child.AllItems);
                }
                result.AddRange(this.Items);
                return result;
            }
        }
        public List<T> Items
        {
            get
            {
                return this.items;
            }
        }
        /// <summary>
        /// Own items are tested one by one against area; children are handled by how their bounds
        /// relate to area.
        /// </summary>
        public List<T> Query(EnvelopeBounds area)
        {
            List<T> result = new List<T>();
            foreach (T item in this.Items)
            {
                if (EnvelopeBounds.Intersects(area, item.Settings))
                {
                    result.Add(item);
                }
            }
            foreach (QuadNode<T> child in this.children)
            {
                if (this.Contains(child.Bounds, area))
                {
                    result.AddRange(child.Query(area));
                    return result;
                }
                else if (this.Contains(area, child.Bounds))
                {
                    // A child lying wholly inside the query area contributes every item below it
                    // without per-item tests.
                    result.AddRange(child.AllItems);
                }
                else if (EnvelopeBounds.Intersects(child.Bounds, area))
                {
                    // A child that only partly overlaps the area is searched recursively.
                    result.AddRange(child.Query(area));
                }
            }
            return result;
        }
        public void Insert(T item)
        {
            // Throws when item.Settings is not inside this node's bounds within tolerance, so
            // every item inserted into NodeList must lie inside its bounds.
            if (!this.Contains(this.bounds, item.Settings))
            {
                throw new Exception("wat");
            }
            // Children are created lazily on the first insert; Subdivide may add none if the node
            // is too small, and then the loop below does nothing and the item stays here.
            if (this.children.Count == 0)
            {
                this.Subdivide();
            }
            foreach (QuadNode<T> child in this.children)
            {
                if (this.Contains(child.Bounds, item.Settings))
                {
                    child.Insert(item);
                    return;
                }
            }
            // Reached when no child contains the item, such as one crossing a midline.
            this.Items.Add(item);
        }
        public void Visit(NodeList<T>.NodeVisitor visitor)
        {
            visitor(this);
            foreach (QuadNode<T> child in this.children)
            {
                child.Visit(visitor);
            }
        }
        /// <summary>
        /// Stops splitting once the area is at most max(1000 × tolerance, 1e-6). Example: tolerance
        /// 0.001 gives a limit of 1, so a 1 × 1 cell keeps its items without children.
        /// </summary>
        private void Subdivide()
        {
            if (this.bounds.Height * this.bounds.Width <= Math.Max(1000d * this.tolerance, 1e-06))
            {
                return;
            }
            double halfWidth = this.bounds.Width / 2d;
            double halfHeight = this.bounds.Height / 2d;
            // Children are added as smaller-X/smaller-Y, smaller-X/larger-Y, larger-X/smaller-Y,
            // larger-X/larger-Y. Insert takes the first child that contains an item, so along
            // shared edges within tolerance the earlier child wins.
            this.children.Add(new QuadNode<T>(new EnvelopeBounds(this.bounds.MinX, this.bounds.MinY, this.bounds.MinX + halfWidth, this.bounds.MinY + halfHeight), this.tolerance));
            this.children.Add(new QuadNode<T>(new EnvelopeBounds(this.bounds.MinX, this.bounds.MinY + halfHeight, this.bounds.MinX + halfWidth, this.bounds.MaxY), this.tolerance));
            this.children.Add(new QuadNode<T>(new EnvelopeBounds(this.bounds.MinX + halfWidth, this.bounds.MinY, this.bounds.MaxX, this.bounds.MinY + halfHeight), this.tolerance));
            this.children.Add(new QuadNode<T>(new EnvelopeBounds(this.bounds.MinX + halfWidth, this.bounds.MinY + halfHeight, this.bounds.MaxX, this.bounds.MaxY), this.tolerance));
        }
        /// <summary>
        /// Containment with slack: inner may reach past outer on any side by up to tolerance.
        /// Example: with tolerance 0.01 and outer MinX 10, inner MinX 9.995 passes and 9.98 fails.
        /// </summary>
        private bool Contains(EnvelopeBounds outer, EnvelopeBounds inner)
        {
            if (outer.MinX > inner.MinX && Math.Abs(outer.MinX - inner.MinX) > this.tolerance)
            {
                return false;
            }
            if (outer.MaxX < inner.MaxX && Math.Abs(outer.MaxX - inner.MaxX) > this.tolerance)
            {
                return false;
            }
            if (outer.MinY > inner.MinY && Math.Abs(outer.MinY - inner.MinY) > this.tolerance)
            {
                return false;
            }
            if (outer.MaxY < inner.MaxY)
            {
                return Math.Abs(outer.MaxY - inner.MaxY) <= this.tolerance;
            }
            return true;
        }
    }
}
