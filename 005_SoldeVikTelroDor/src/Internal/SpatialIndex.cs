/*
 * Provides a region quadtree that indexes items by their Symbol envelopes for rectangular range
 * queries. SpatialIndex owns a single root QuadTreeNode and forwards Add, Query, Count and Visit
 * to it. Each insert splits a node into four equal quadrants the first time an item reaches it,
 * unless the node's area is already small. It pushes the item into the first child that holds it
 * and keeps it at the current node when no child does. Containment tests accept edges that differ
 * by up to the tolerance, and overlap tests count touching edges as overlapping.
 */
namespace SoldeVik.TelroDor.Internal
{
        /// <summary>
        /// The tolerance is handed to every node and controls both edge slack and the minimum area
        /// at which a node still splits.
        /// </summary>
        internal sealed class SpatialIndex<TItem> where TItem : ISymbolHolder
    {

                public SpatialIndex(Envelope2 bounds, double tolerance)
        {
            indexBounds = bounds;
            root = new QuadTreeNode<TItem>(indexBounds, tolerance);
        }

                public Envelope2 Bounds
        {
            get
            {
                return indexBounds;
            }
        }

                public int Count
        {
            get
            {
                return root.Count;
            }
        }

                public void Add(TItem item)
        {
            root.Insert(item);
        }

                public System.Collections.Generic.List<TItem> Query(Envelope2 range)
        {
            return root.QueryRange(range);
        }

                public void Visit(NodeVisitor visitor)
        {
            root.Visit(visitor);
        }

        private QuadTreeNode<TItem> root;

        private Envelope2 indexBounds;

                public delegate void NodeVisitor(QuadTreeNode<TItem> obj);
    }

        internal sealed class Envelope2
    {

                /// <summary>
                /// No ordering check is made, so passing a max smaller than its min yields a
                /// negative Width or Height.
                /// </summary>
                public Envelope2(double xMin, double yMin, double xMax, double yMax)
        {
            XMin = xMin;
            YMin = yMin;
            XMax = xMax;
            YMax = yMax;
        }

                public double XMin
        {
            get
            {
                return minX;
            }
            set
            {
                minX = value;
            }
        }

                public double YMin
        {
            get
            {
                return minY;
            }
            set
            {
                minY = value;
            }
        }

                public double XMax
        {
            get
            {
                return maxX;
            }
            set
            {
                maxX = value;
            }
        }

                public double YMax
        {
            get
            {
                return maxY;
            }
            set
            {
                maxY = value;
            }
        }

                public double Width
        {
            get
            {
                return XMax - XMin;
            }
        }

                public double Height
        {
            get
            {
                return YMax - YMin;
            }
        }

                /// <summary>
                /// Both extents must be zero, so a degenerate line with zero width and positive
                /// height is not empty.
                /// </summary>
                public bool IsEmpty
        {
            get
            {
                return Width == 0 && Height == 0;
            }
        }

                /// <summary>
                /// Returns true when the envelopes overlap or only touch at an edge, and false only
                /// when one lies fully beyond the other on some axis. Unlike Contains, it applies
                /// no tolerance.
                /// </summary>
                public static bool IsBefore(Envelope2 first, Envelope2 second)
        {
            if ((first.YMax < second.YMin)
 || (second.YMax < first.YMin)
 || (second.XMax < first.XMin)
 || (first.XMax < second.XMin))
            {
                return false;
            }
            return true;
        }

        private double minX;

        private double minY;

        private double maxX;

        private double maxY;
    }

        internal sealed class QuadTreeNode<TItem> where TItem : ISymbolHolder
    {

                public QuadTreeNode(Envelope2 bounds, double tolerance)
        {
            nodeBounds = bounds;
            this.tolerance = tolerance;
        }

                /// <summary>
                /// A node whose bounds are a single point counts as a leaf even when it has
                /// children.
                /// </summary>
                public bool IsLeaf
        {
            get
            {
                return nodeBounds.IsEmpty || children.Count == 0;
            }
        }

                public Envelope2 Bounds
        {
            get
            {
                return nodeBounds;
            }
        }

                public int Count
        {
            get
            {
                int total = 0;
                foreach (QuadTreeNode<TItem> child in children)
                {
                    total += child.Count;
                }
                total += Contents.Count;
                return total;
            }
        }

                /// <summary>
                /// Gathers the children's items depth-first before this node's own contents.
                /// </summary>
                public System.Collections.Generic.List<TItem> AllItems
        {
            get
            {
                System.Collections.Generic.List<TItem> items = new System.Collections.Generic.List<TItem>();
                foreach (QuadTreeNode<TItem> child in children)
                {
                    items.AddRange(child.AllItems);
                }
                items.AddRange(Contents);
                return items;
            }
        }

                public System.Collections.Generic.List<TItem> Contents
        {
            get
            {
                return contents;
            }
        }

                /// <summary>
                /// This node's own items are each tested against the range, because items kept at a
                /// node are those that straddle child boundaries.
                /// </summary>
                public System.Collections.Generic.List<TItem> QueryRange(Envelope2 range)
        {
            System.Collections.Generic.List<TItem> objs = new System.Collections.Generic.List<TItem>();
            foreach (TItem item in Contents)
            {
                bool intersects = Envelope2.IsBefore(range, item.Symbol);
                if (intersects == false)
                {
                    continue;
                }
                objs.Add(item);
            }
            foreach (QuadTreeNode<TItem> child in children)
            {
                // When one child holds the whole range, the search recurses into that child and
                // stops, so the children after it are not examined.
                bool insideChild = Contains(child.Bounds, range);
                if (insideChild)
                {
                    objs.AddRange(child.QueryRange(range));
                    break;
                }
                else
                {
                    // A child that lies wholly inside the range contributes all its items without
                    // a per-item test.
                    bool coversChild = Contains(range, child.Bounds);
                    if (coversChild)
                    {
                        objs.AddRange(child.AllItems);
                    }
                    else
                    {
                        bool overlaps = Envelope2.IsBefore(child.Bounds, range);
                        if (overlaps)
                        {
                            objs.AddRange(child.QueryRange(range));
                        }
                    }
                }
            }
            return objs;
        }

                /// <summary>
                /// Throws when the item's envelope lies outside this node's bounds beyond the
                /// tolerance, so items outside the root bounds are rejected by Add.
                /// </summary>
                public void Insert(TItem item)
        {
            bool fits = Contains(nodeBounds, item.Symbol);
            if (fits == false)
            {
                throw new System.ArgumentOutOfRangeException("obj is out of coord range.");
            }
            // Splitting is lazy and only happens when an item reaches a childless node. Subdivide
            // may decline, which leaves the node childless and sends the item to Contents.
            if (children.Count == 0)
            {
                Subdivide();
            }
            // Children are tried in creation order, so an item on a shared edge that fits two
            // quadrants within tolerance goes to the earlier one.
            foreach (QuadTreeNode<TItem> child in children)
            {
                bool fitsChild = Contains(child.Bounds, item.Symbol);
                if (fitsChild)
                {
                    child.Insert(item);
                    return;
                }
            }
            // Reached when no child holds the item, either because it crosses a quadrant boundary
            // or because this node did not split.
            Contents.Add(item);
        }

                /// <summary>
                /// Visits in pre-order, calling the visitor on a node before any of its children.
                /// </summary>
                public void Visit(SpatialIndex<TItem>.NodeVisitor visitor)
        {
            visitor(this);
            foreach (QuadTreeNode<TItem> child in children)
            {
                child.Visit(visitor);
            }
        }

                private void Subdivide()
        {
            // Stops splitting once the area falls to max(1000 × tolerance, 1e-6), which keeps
            // recursion finite. With a tolerance of 0.001 the threshold is 1, so a 1×1 node keeps
            // its items and a 2×2 node still splits.
            if (nodeBounds.Width * nodeBounds.Height <= System.Math.Max(1000d * tolerance, 1e-06))
            {
                return;
            }
            double halfWidth = nodeBounds.Width / 2d;
            double halfHeight = nodeBounds.Height / 2d;
            // The quadrants are added in the order min-x/min-y, min-x/max-y, max-x/min-y,
            // max-x/max-y, and each pair shares its half-width and half-height edges exactly.
            children.Add(new QuadTreeNode<TItem>(new Envelope2(nodeBounds.XMin, nodeBounds.YMin, nodeBounds.XMin + halfWidth, nodeBounds.YMin + halfHeight), tolerance));
            children.Add(new QuadTreeNode<TItem>(new Envelope2(nodeBounds.XMin, nodeBounds.YMin + halfHeight, nodeBounds.XMin + halfWidth, nodeBounds.YMax), tolerance));
            children.Add(new QuadTreeNode<TItem>(new Envelope2(nodeBounds.XMin + halfWidth, nodeBounds.YMin, nodeBounds.XMax, nodeBounds.YMin + halfHeight), tolerance));
            children.Add(new QuadTreeNode<TItem>(new Envelope2(nodeBounds.XMin + halfWidth, nodeBounds.YMin + halfHeight, nodeBounds.XMax, nodeBounds.YMax), tolerance));
        }

                /// <summary>
                /// Each side passes if the inner edge lies inside the outer one or within the
                /// tolerance of it. With a tolerance of 0.01, an outer XMin of 0 still contains an
                /// inner XMin of -0.005.
                /// </summary>
                private bool Contains(Envelope2 outer, Envelope2 inner)
        {
            bool result =
                (outer.XMin <= inner.XMin || System.Math.Abs(outer.XMin - inner.XMin) <= tolerance) &&
                (outer.XMax >= inner.XMax || System.Math.Abs(outer.XMax - inner.XMax) <= tolerance) &&
                (outer.YMin <= inner.YMin || System.Math.Abs(outer.YMin - inner.YMin) <= tolerance) &&
                (outer.YMax >= inner.YMax || System.Math.Abs(outer.YMax - inner.YMax) <= tolerance);
            return result;
        }

        private double tolerance;

        private Envelope2 nodeBounds;

        private System.Collections.Generic.List<TItem> contents = new System.Collections.Generic.List<TItem>();

        private System.Collections.Generic.List<QuadTreeNode<TItem>> children = new System.Collections.Generic.List<QuadTreeNode<TItem>>(4);
    }

}
