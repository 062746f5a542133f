/*
 * Computes, for each raster row, the column ranges whose cell centres lie inside a polygon, by a
 * scanline sweep from the bottom row upward. BuildNodes cuts each ring into y-monotone chains of
 * linked VertexNode objects and sorts all vertices by height. BuildRowSpans consumes them in that
 * order, keeping EdgeSegment pairs of left and right boundary chains that vertices open, split,
 * merge, close or advance. At each row centre every pair's x-range becomes inclusive column
 * indices. Extent, cell size and row count are read once in the constructor and shared by every
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Keeps one raster's grid geometry so that polygons can be rasterized against it row by row.
    /// </summary>
    internal sealed class RasterRowCoverage
    {
        private readonly Raster _raster;
        private readonly SpatialReference _spatialReference;
        private readonly Envelope _envelope;
        private readonly Coordinate2D _o;
        private readonly int _height;
        private readonly double _cellWidth;
        private readonly double _cellHeight;

        public RasterRowCoverage(Raster raster)
        {
            _raster = raster;
            _envelope = raster.GetExtent();
            _spatialReference = raster.GetSpatialReference();
            _height = raster.GetHeight();
            (_cellWidth, _cellHeight) = raster.GetMeanCellSize();
            _o = new(_envelope.XMin, _envelope.YMin);
        }

        public sealed class RowSpans
        {
            /// <summary>
            /// One entry per raster row, with row 0 at the top; each holds inclusive (first column,
            /// last column) pairs ordered left to right, or null if BuildRowSpans returned before
            /// sweeping.
            /// </summary>
            private readonly IReadOnlyList<Tuple<int, int>>[] _spans;

            public RowSpans(int height)
            {
                _spans = new IReadOnlyList<Tuple<int, int>>[height];
            }

            public IReadOnlyList<Tuple<int, int>>[] Spans => _spans;
        }

        /// <summary>
        /// An empty polygon, or one whose extent is disjoint from the raster's, yields all-null
        /// rows; otherwise every row gets a list, possibly empty.
        /// </summary>
        public RowSpans BuildRowSpans(Polygon polygon, ICancelTracker cancelTracker = null)
        {
            var results = new RowSpans(_height);
            if (polygon.IsEmpty)
            {
                return results;
            }

            // The sweep compares polygon coordinates directly with the raster extent and cell
            // positions, so both must share one spatial reference.
            if (!SpatialReference.AreEqual(polygon.SpatialReference, _spatialReference, false))
            {
                polygon = (Polygon)GeometryEngine.Instance.Project(polygon, _spatialReference);
            }

            if (GeometryEngine.Instance.Disjoint(_envelope, polygon.Extent))
            {
                return results;
            }

            var nodes = BuildNodes(polygon);
            var points = nodes.Count;
            cancelTracker?.ThrowIfCancellationRequested();

            // index only moves forward across all rows; active holds nodes already handled as a
            // partner or horizontal neighbour, which the loop then skips.
            var index = 0;
            var active = new HashSet<int>();
            // Half a cell below the extent, so the first step lands on the bottom row's centre:
            // YMin 100 and cell height 10 give y = 105 for row height-1.
            var y = _envelope.YMin - _cellHeight / 2d;

            var edges = new List<EdgeSegment>();
            for (var j = _height - 1; j >= 0; j--)
            {
                cancelTracker?.ThrowIfCancellationRequested();
                y += _cellHeight;

                // TakeWhile is valid because nodes are sorted by Y; the set is fixed before the
                // loop, so partners and horizontal neighbours are sought only among nodes reached
                // in this row.
                var candidates = Enumerable.Range(index, points - index)
                    .TakeWhile(i => nodes[i].Point.Y <= y)
                    .Where(i => !active.Contains(i))
                    .ToArray();

                while (index < points)
                {
                    if (!active.Contains(index))
                    {
                        var node = nodes[index];
                        var anchor = node.Point;
                        if (anchor.Y > y)
                        {
                            break;
                        }

                        var neighbor = node.Next ?? node.Previous;
                        var neighborPoint = neighbor.Point;
                        // left and right differ only when a partner chain end is found, which the
                        // start and end tests below require.
                        var left = node;
                        var right = node;

                        // chain end: look for the partner chain end at the same point
                        if (node.Next == null || node.Previous == null)
                        {
                            foreach (var p in candidates.Where(i =>
                                         i != index && nodes[i].Point.IsEqual(anchor) && !active.Contains(i)))
                            {
                                var other = p > 0 ? nodes[p] : null;
                                // The partner must be the same kind of end: both bottom ends (no
                                // Previous) or both top ends (no Next).
                                if ((node.Next != null || other.Next == null)
                                    && (node.Previous != null || other.Previous == null))
                                {
                                    active.Add(p);
                                    var otherPoint = (other.Next ?? other.Previous).Point;
                                    // A larger absolute angle points further left, whether both
                                    // chains leave upward or downward: neighbours at (-1, 1) and
                                    // (1, 1) give about 2.36 and 0.79 rad, so the node whose
                                    // neighbour is at (-1, 1) becomes left.
                                    var angle = Math.Atan2(neighborPoint.Y - anchor.Y, neighborPoint.X - anchor.X);
                                    var swap = Math.Abs(Math.Atan2(otherPoint.Y - anchor.Y, otherPoint.X - anchor.X)) >
                                               Math.Abs(angle);
                                    left = swap ? other : node;
                                    right = swap ? node : other;
                                    var leftCandidate = left.Next ?? left.Previous;
                                    var rightCandidate = right.Next ?? right.Previous;

                                    // skip horizontal segments
                                    if (leftCandidate.Point.Y == left.Point.Y)
                                    {
                                        // The pair moves to the far end of a horizontal first
                                        // segment, where the chain really rises or falls, and
                                        // marks that node handled.
                                        active.Add(candidates.FirstOrDefault(i => nodes[i] == leftCandidate));
                                        left = leftCandidate;
                                    }

                                    if (rightCandidate.Point.Y == right.Point.Y)
                                    {
                                        active.Add(candidates.FirstOrDefault(i => nodes[i] == rightCandidate));
                                        right = rightCandidate;
                                    }
                                }
                            }
                        }

                        // Both chains leave upward: a local minimum where a span opens.
                        var isStart = left != right
                                      && left.Next?.Point.Y > left.Point.Y
                                      && right.Next?.Point.Y > right.Point.Y;
                        if (isStart)
                        {
                            // A minimum strictly inside an existing span at this height is the
                            // bottom of a hole.
                            var covering = edges.FirstOrDefault(e =>
                            {
                                var (minX, maxX) = e.GetXRange(anchor.Y);
                                return left.Point.X > minX && right.Point.X < maxX;
                            });
                            if (covering != null)
                            {
                                // a hole starts inside an existing span
                                edges.Remove(covering);
                                edges.Add(new EdgeSegment { StartNode = covering.StartNode, EndNode = left });
                                edges.Add(new EdgeSegment { StartNode = right, EndNode = covering.EndNode });
                            }
                            else
                            {
                                edges.Add(new EdgeSegment { StartNode = left, EndNode = right });
                            }
                        }
                        else
                        {
                            // Both chains arrive from below: a local maximum where a span ends.
                            var isEnd = left != right
                                        && left.Previous?.Point.Y < left.Point.Y
                                        && right.Previous?.Point.Y < right.Point.Y;
                            if (isEnd)
                            {
                                var closing = edges.FirstOrDefault(e =>
                                    e.PreviousVertex == left && e.NextVertex == right);
                                if (closing != null)
                                {
                                    edges.Remove(closing);
                                }
                                else
                                {
                                    // two spans merge
                                    var leftEdge = edges.FirstOrDefault(e => e.NextVertex == left);
                                    // Otherwise the maximum tops a hole: the span whose right
                                    // boundary reaches left and the span whose left boundary
                                    // reaches right become one span between their outer
                                    // boundaries.
                                    edges.Remove(leftEdge);
                                    var rightEdge = edges.FirstOrDefault(e => e.PreviousVertex == right);
                                    edges.Remove(rightEdge);
                                    edges.Add(new EdgeSegment
                                    {
                                        StartNode = leftEdge.StartNode,
                                        EndNode = rightEdge.EndNode
                                    });
                                }
                            }
                            else
                            {
                                // pass-through vertex: advance the edges that reach it
                                foreach (var edge in edges)
                                {
                                    if (edge.PreviousVertex == node)
                                    {
                                        // An edge moves onto this node's next segment, or past it
                                        // to the far end when that segment is horizontal; that far
                                        // node is then marked handled.
                                        edge.StartNode = neighborPoint.Y == anchor.Y ? neighbor : node;
                                    }
                                    else if (edge.NextVertex == node)
                                    {
                                        edge.EndNode = neighborPoint.Y == anchor.Y ? neighbor : node;
                                    }
                                }

                                if (neighborPoint.Y == anchor.Y)
                                {
                                    active.Add(candidates.FirstOrDefault(i => nodes[i] == neighbor));
                                }
                            }
                        }
                    }

                    index++;
                }

                var spans = new List<Tuple<int, int>>();
                foreach (var (x1, x2) in edges.Select(e => e.GetXRange(y)).OrderBy(sp => sp.Item1))
                {
                    var (x1Index, _) = _raster.MapToPixel(x1, y);
                    var (x2Index, _) = _raster.MapToPixel(x2, y);

                    // A cell counts only if its centre lies within [x1, x2]. With origin 0 and
                    // width 10, x1 = 17 in column 1 (centre 15) starts at 2, and x2 = 33 in column
                    // 3 (centre 35) ends at 2.
                    var startIndex = x1Index;
                    var xx1 = _o.X + _cellWidth * startIndex + _cellWidth / 2;
                    if (x1 > xx1)
                    {
                        startIndex++;
                    }

                    var endIndex = x2Index;
                    var xx2 = _o.X + _cellWidth * endIndex + _cellWidth / 2;
                    if (x2 < xx2)
                    {
                        endIndex--;
                    }

                    // A span too narrow to contain any centre gives start > end and is dropped.
                    if (startIndex <= endIndex)
                    {
                        spans.Add(Tuple.Create(startIndex, endIndex));
                    }
                }

                results.Spans[j] = spans;
            }

            return results;
        }

        /// <summary>
        /// Returns every vertex as a VertexNode sorted by Y; within a chain Next points to the same
        /// or a higher Y and Previous to a lower one, which the sweep uses to tell minima from
        /// maxima.
        /// </summary>
        private static IReadOnlyList<VertexNode> BuildNodes(Multipart multipart,
            ICancelTracker cancelTracker = null)
        {
            // each chain is monotone in y and stored from bottom to top
            var chains = new List<LinkedList<Coordinate2D>>();
            foreach (var part in multipart.Parts)
            {
                cancelTracker?.ThrowIfCancellationRequested();
                if (part.Count <= 2)
                {
                    continue;
                }

                var chain = new LinkedList<Coordinate2D>();
                chain.AddFirst(part[0].StartCoordinate);
                // A horizontal first segment counts as descending until the case below corrects
                // it.
                var ascending = part[0].EndCoordinate.Y > part[0].StartCoordinate.Y;
                // Position of this ring's first chain, so that the ring's closing run can be
                // joined to it.
                var firstIndex = chains.Count;
                var firstAscending = ascending;
                var previousHorizontal = false;

                foreach (var segment in part)
                {
                    var start = segment.StartCoordinate;
                    var end = segment.EndCoordinate;
                    if (start.IsEqual(end))
                    {
                        continue;
                    }

                    var horizontal = end.Y == start.Y;
                    // Only a switch between rising and falling ends a chain; horizontal segments
                    // stay in the current one.
                    if ((end.Y > start.Y) != ascending && !horizontal)
                    {
                        if (chains.Count == firstIndex && chain.Count == 2 && previousHorizontal)
                        {
                            // the first chain is a single horizontal segment: turn it around
                            var first = chain.First.Value;
                            // Built descending as [end, start], the chain becomes [start, end],
                            // and the ring's first direction is flipped to match.
                            chain.RemoveFirst();
                            chain.AddLast(first);
                            firstAscending = ascending = !ascending;
                        }
                        else
                        {
                            chains.Add(chain);
                            chain = new LinkedList<Coordinate2D>();
                            chain.AddFirst(start);
                            ascending = !ascending;
                            previousHorizontal = false;
                        }
                    }

                    // Rising chains grow at the tail and falling ones at the head, so each reads
                    // bottom to top; a second horizontal segment in a row replaces the first one's
                    // end point.
                    if (ascending)
                    {
                        if (horizontal && previousHorizontal)
                        {
                            chain.RemoveLast();
                        }

                        chain.AddLast(end);
                    }
                    else
                    {
                        if (horizontal && previousHorizontal)
                        {
                            chain.RemoveFirst();
                        }

                        chain.AddFirst(end);
                    }

                    previousHorizontal = horizontal;
                }

                // the last chain continues the first one
                if (ascending == firstAscending)
                {
                    // The last and first runs are then one monotone run cut at the ring's start,
                    // so the last chain's points go onto the first chain's bottom (ascending) or
                    // top (descending).
                    if (firstAscending)
                    {
                        for (var n = chain.Last; n != null; n = n.Previous)
                        {
                            chains[firstIndex].AddFirst(n.Value);
                        }
                    }
                    else
                    {
                        for (var n = chain.First; n != null; n = n.Next)
                        {
                            chains[firstIndex].AddLast(n.Value);
                        }
                    }

                    continue;
                }

                chains.Add(chain);
            }

            var nodes = new List<VertexNode>();
            foreach (var chain in chains)
            {
                VertexNode previous = null;
                foreach (var node in chain.Select(p => new VertexNode(p)))
                {
                    if (previous != null)
                    {
                        node.Previous = previous;
                        previous.Next = node;
                    }

                    nodes.Add(node);
                    previous = node;
                }
            }

            // At equal Y, top chain ends come first, then bottom ends, then nodes starting a
            // horizontal segment, so spans closing at a height are handled before those opening
            // there.
            return nodes
                .OrderBy(n => n.Point.Y)
                .ThenByDescending(n => n.Next == null)
                .ThenByDescending(n => n.Previous == null)
                .ThenByDescending(n => n.Point.Y == n.Next?.Point.Y)
                .ToList();
        }

        internal sealed class VertexNode
        {
            private readonly Coordinate2D _point;
            private VertexNode _previous;
            private VertexNode _next;

            public VertexNode(Coordinate2D value)
            {
                _point = value;
            }

            public Coordinate2D Point => _point;

            public VertexNode Previous
            {
                get => _previous;
                set => _previous = value;
            }

            public VertexNode Next
            {
                get => _next;
                set => _next = value;
            }
        }

        /// <summary>
        /// One covered span between two boundary chains; StartNode and EndNode are the lower
        /// vertices of the current left and right boundary segments, and their setters cache each
        /// segment's inverse slope.
        /// </summary>
        internal sealed class EdgeSegment
        {
            private VertexNode _startNode;
            private VertexNode _endNode;
            private double _startSlope;
            private double _endSlope;

            public VertexNode StartNode
            {
                get => _startNode;
                set
                {
                    _startNode = value;
                    _startSlope = ComputeInverseSlope(_startNode.Point, _startNode.Next?.Point);
                }
            }

            public VertexNode EndNode
            {
                get => _endNode;
                set
                {
                    _endNode = value;
                    _endSlope = ComputeInverseSlope(_endNode.Point, _endNode.Next?.Point);
                }
            }

            /// <summary>
            /// Upper vertices of the current boundary segments; the sweep matches vertices against
            /// these to find the edges they belong to.
            /// </summary>
            public VertexNode PreviousVertex => StartNode?.Next;

            public VertexNode NextVertex => EndNode?.Next;

            /// <summary>
            /// Throws InvalidOperationException when y lies outside either current segment's
            /// vertical range. A segment from (0, 0) to (4, 8) has inverse slope 0.5, so y = 6
            /// gives x = 3.
            /// </summary>
            public Tuple<double, double> GetXRange(double y)
            {
                var x1 = double.MinValue;
                var x2 = double.MaxValue;

                var start = StartNode.Point;
                var upperStart = PreviousVertex;
                if (upperStart != null && y <= upperStart.Point.Y && y >= start.Y)
                {
                    x1 = start.X + _startSlope * (y - start.Y);
                }

                var end = EndNode.Point;
                var upperEnd = NextVertex;
                if (upperEnd != null && y <= upperEnd.Point.Y && y >= end.Y)
                {
                    x2 = end.X + _endSlope * (y - end.Y);
                }

                if (x1 == double.MinValue || x2 == double.MaxValue)
                {
                    throw new InvalidOperationException();
                }

                return Tuple.Create(x1, x2);
            }

            /// <summary>
            /// dx/dy of the segment; a missing upper point or a horizontal segment gives 0, so
            /// interpolation returns the node's own x.
            /// </summary>
            private double ComputeInverseSlope(Coordinate2D from, Coordinate2D? to)
            {
                if (!to.HasValue)
                {
                    return 0d;
                }

                var dy = to.Value.Y - from.Y;
                if (dy == 0d)
                {
                    return 0d;
                }

                return (to.Value.X - from.X) / dy;
            }
        }
    }
}
