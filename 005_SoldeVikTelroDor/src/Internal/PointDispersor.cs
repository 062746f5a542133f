/*
 * Moves map points that crowd each other apart so each can be seen on its own. DispersePoints
 * handles points one at a time: if another input point lies within the spacing buffer,
 * FindRandomPosition moves it to a random spot within the radius that keeps clear of points
 * already output. DispersePointsWithPattern instead sorts points into a square grid, uses
 * GetNeighbors to join points within MaxDistance into groups, and hands each group of two or more
 * to a LayoutAlgorithm chosen by the pattern. Both leave empty points out of the result and copy Z
 * and M onto moved points. The nested helper classes hold the values that their LINQ predicates
 * and ForEach callbacks compare against or fill in.
 */
using System.Collections.Generic;
using System;
using ArcGIS.Core.Geometry;
using System.Linq;
using Random = System.Random;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PointDispersor
    {
        /// <summary>
        /// Returns one point per non-empty input, in input order. Radius bounds how far a moved
        /// point may land from its original. Spacing is both the crowding test distance and the
        /// minimum gap sought from points already output.
        /// </summary>
        public static MapPoint[] DispersePoints(MapPoint[] points, double radius, double spacing)
        {
            List<MapPoint> result = new List<MapPoint>();
            // Output coordinates so far. Only the first placedCount slots are valid, and the array
            // cannot overflow because at most one slot is filled per input.
            PointD[] placed = new PointD[points.Length];
            int placedCount = 0;
            // Seeded from the tick count, so the random placements differ from call to call.
            Random random = new Random(Environment.TickCount);
            foreach (MapPoint point in points)
            {
                if (point.IsEmpty)
                {
                    continue;
                }

                bool hasZ = point.HasZ;
                bool hasM = point.HasM;

                // Every input point is tested against a disc of radius spacing around the current
                // point, including the point itself and points not yet processed.
                Geometry buffer = GeometryEngine.Instance.Buffer(point, spacing);
                int nearby = 0;

                MapPoint[] candidates = points;
                for (int index = 0; index < candidates.Length; ++index)
                {
                    MapPoint candidate = candidates[index];
                    if (GeometryEngine.Instance.Within(candidate, buffer))
                    {
                        nearby++;
                    }

                    // The point always lies in its own buffer, so a count above one means at least
                    // one other point is that close. Counting stops there because the exact number
                    // is never used.
                    if (nearby > 1)
                    {
                        break;
                    }
                }

                MapPoint output = null;
                if (nearby > 1)
                {
                    // Only X and Y come back from FindRandomPosition, so Z and M from the original
                    // are copied on below.
                    output = FindRandomPosition(spacing, radius, random, point, placed, placedCount);
                    if (hasZ)
                    {
                        MapPointBuilderEx builder = new MapPointBuilderEx(output);
                        builder.HasZ = true;
                        builder.Z = point.Z;
                        output = builder.ToGeometry();
                    }
                    if (hasM)
                    {
                        MapPointBuilderEx builder = new MapPointBuilderEx(output);
                        builder.HasM = true;
                        builder.M = point.M;
                        output = builder.ToGeometry();
                    }
                }
                else
                {
                    output = point;
                }

                // Moved and unmoved outputs both become obstacles that later random placements
                // must avoid.
                placed[placedCount].X = output.X;
                placed[placedCount].Y = output.Y;
                result.Add(output);
                placedCount++;
            }
            return result.ToArray();
        }

        /// <summary>
        /// Groups points whose chains of pairwise gaps stay within maxDistance and lays out each
        /// group of two or more with the chosen pattern. minSpacing is only passed through to the
        /// layout.
        /// </summary>
        public static MapPoint[] DispersePointsWithPattern(MapPoint[] points, double minSpacing, double maxDistance, DispersePointsPattern pattern)
        {
            var context = new DispersionContext();
            context.MinSpacing = minSpacing;
            context.MaxDistance = maxDistance;

            List<MapPoint> result = new List<MapPoint>();
            int keyIndex = 0;

            context.Points = new List<PointKey>();
            int shift = 0;
            // Finds the smallest shift where 2 << shift reaches MaxDistance, then adds one, so a
            // grid cell is 1 << shift units wide and at least MaxDistance across. With MaxDistance
            // 10 the loop stops at shift 3 (2 << 3 = 16), and after the increment the cell width
            // is 1 << 4 = 16. That width is what lets GetNeighbors search only the 3 by 3 block
            // around a point.
            while ((2 << shift) < context.MaxDistance)
            {
                shift++;
            }
            shift++;

            // x/y dictionary of track grid squares with points in each
            Dictionary<GridCell, List<PointKey>> grid = new Dictionary<GridCell, List<PointKey>>();

            // Unlike the output loop, this loop gives empty points a key too, so context.Points
            // stays index-aligned with the input array.
            foreach (MapPoint point in points)
            {
                double x = point.X;
                double y = point.Y;
                GridCell cell = new GridCell();
                // The coordinate is truncated to an int before the arithmetic shift picks the
                // column and row.
                cell.Column = (int)x >> shift;
                cell.Row = (int)y >> shift;
                List<PointKey> cellPoints;

                if (grid.ContainsKey(cell))
                {
                    cellPoints = grid[cell];
                }
                else
                {
                    cellPoints = new List<PointKey>();
                    grid.Add(cell, cellPoints);
                }

                PointKey key = new PointKey();
                // Index equals the point's position in the input array and is the key used in
                // Degrees.
                key.Index = context.Points.Count;
                key.Sequence = 0;
                key.Location = new PointD() { X = x, Y = y };
                cellPoints.Add(key);
                context.Points.Add(key);
            }

            // Group labels start at 1. Label 0 is set aside later for points that end up alone.
            int nextDegree = 1;

            context.Degrees = new Dictionary<int, int>();
            context.Points.TrimExcess();
            // In this union pass, an unlabeled anchor opens a new group and unlabeled neighbors
            // within MaxDistance join the anchor's group. A neighbor already in another group
            // makes the two groups merge.
            foreach (PointKey anchor in context.Points)
            {
                if (!context.Degrees.ContainsKey(anchor.Index))
                {
                    context.Degrees.Add(anchor.Index, nextDegree);
                    nextDegree++;
                }

                foreach (PointKey neighbor in GetNeighbors(grid, anchor, shift))
                {
                    if (Distance(anchor.Location, neighbor.Location) <= context.MaxDistance)
                    {
                        if (!context.Degrees.ContainsKey(neighbor.Index))
                        {
                            context.Degrees.Add(neighbor.Index, context.Degrees[anchor.Index]);
                        }
                        else
                        {
                            var pair = new GroupPair();
                            pair.GroupA = context.Degrees[anchor.Index];
                            pair.GroupB = context.Degrees[neighbor.Index];
                            if (pair.GroupA == pair.GroupB)
                            {
                                continue;
                            }

                            var collector = new KeyIndexCollector();
                            int target = 0;
                            collector.Indices = new List<int>();
                            // Relabels the smaller group with the larger one's label, scanning
                            // every entry both to count and to collect. On a tie, the neighbor's
                            // group B is folded into the anchor's group A. For example, if group 3
                            // has two members and group 5 has four, the two entries labeled 3
                            // become 5.
                            if (
                                    context.Degrees.Where(pair.MatchesFirstGroup).Count() <
                                    context.Degrees.Where(pair.MatchesSecondGroup).Count())
                            {
                                target = pair.GroupB;
                                context.Degrees.Where(pair.MatchesFirstGroupKey).ToList().ForEach(collector.CollectKeyIndexAgain);
                            }
                            else
                            {
                                target = pair.GroupA;
                                context.Degrees.Where(pair.MatchesSecondGroupKey).ToList().ForEach(collector.CollectKeyIndex);
                            }

                            // Relabeling happens after collection, so the dictionary is not
                            // changed while the Where query enumerates it.
                            foreach (int index in collector.Indices)
                            {
                                context.Degrees[index] = target;
                            }
                        }
                    }
                }
            }

            // tracks records each label the first time it appears, and other receives a label the
            // second time it appears. So other ends up holding exactly the labels shared by two or
            // more points.
            List<int> tracks = new List<int>();
            List<int> other = new List<int>();
            foreach (int index in context.Degrees.Keys)
            {
                int degree = context.Degrees[index];
                if (tracks.Contains(degree))
                {
                    if (!other.Contains(degree))
                    {
                        other.Add(degree);
                    }
                    continue;
                }

                tracks.Add(degree);
            }

            // Keys are copied to a list first because values are written inside the loop.
            // Singleton labels become 0.
            foreach (int index in context.Degrees.Keys.ToList())
            {
                if (!other.Contains(context.Degrees[index]))
                {
                    context.Degrees[index] = 0;
                }
            }

            // Copies each final label into the key's Sequence, which DisperseGroup and the output
            // loop read.
            context.Points.ForEach(context.AssignDegree);
            context.Layout = null;
            // Any other pattern value leaves Layout null.
            switch (pattern)
            {
                case DispersePointsPattern.EXPANDED:
                    context.Layout = InstanceHolder2333.GetExpandedLayout();
                    break;
                case DispersePointsPattern.RANDOM:
                    context.Layout = InstanceHolder2343.GetRandomLayout();
                    break;
                case DispersePointsPattern.RING:
                    context.Layout = InstanceHolder2353.GetRingLayout();
                    break;
            }

            // Each multi-member group is passed separately to the layout, which receives that
            // group's keys along with MinSpacing and MaxDistance.
            other.ForEach(context.DisperseGroup);

            int pointIndex = 0;
            // keyIndex also advances for empty points, so it keeps pointing at the key built for
            // the same input.
            while (pointIndex < points.Length)
            {
                MapPoint point = points[pointIndex];
                if (!point.IsEmpty)
                {
                    bool hasZ = point.HasZ;
                    bool hasM = point.HasM;

                    PointKey key = context.Points[keyIndex];
                    MapPoint output = null;

                    // A positive Sequence marks membership in a dispersed group, so the point is
                    // rebuilt at the key's Location with the input's spatial reference. Points
                    // alone in their group keep the original geometry.
                    if (key.Sequence > 0)
                    {
                        output = MapPointBuilderEx.CreateMapPoint(key.Location.X, key.Location.Y, point.SpatialReference);

                        if (hasZ)
                        {
                            MapPointBuilderEx builder = new MapPointBuilderEx(output);
                            builder.HasZ = true;
                            builder.Z = point.Z;
                            output = builder.ToGeometry();
                        }

                        if (hasM)
                        {
                            MapPointBuilderEx builder = new MapPointBuilderEx(output);
                            builder.HasM = true;
                            builder.M = point.M;
                            output = builder.ToGeometry();
                        }
                    }
                    else
                    {
                        output = point;
                    }

                    result.Add(output);
                }

                keyIndex++;
                pointIndex++;
            }

            return result.ToArray();
        }

        /// <summary>
        /// Samples points in a disc of the given radius around center until one is at least
        /// minSpacing from every placed point or the try limit runs out. It returns the last sample
        /// either way, without Z or M.
        /// </summary>
        private static MapPoint FindRandomPosition(double minSpacing, double radius, Random random, MapPoint center, PointD[] placed, int placedCount)
        {
            PointD position = default(PointD);
            int maxTries = 10;
            int tries = 0;
            while (true)
            {
                // Taking the square root of a uniform value times radius squared spreads samples
                // evenly over the disc area instead of bunching them at the center.
                double distance = random.NextDouble() * radius * radius;
                double angle = random.NextDouble() * 2 * Math.PI;
                position.X = center.X + Math.Sqrt(distance) * Math.Cos(angle);
                position.Y = center.Y + Math.Sqrt(distance) * Math.Sin(angle);

                int index = 0;
                // The scan stops at the first placed point that is too close, so index reaching
                // placedCount means no conflict.
                while (index < placedCount)
                {
                    if (Distance(position, placed[index]) < minSpacing)
                    {
                        break;
                    }

                    index++;
                }

                if (index == placedCount)
                {
                    break;
                }

                // The post-increment compares before counting, so up to eleven samples are drawn
                // before giving up.
                if (tries++ >= maxTries)
                {
                    break;
                }
            }

            return MapPointBuilderEx.CreateMapPoint(position.X, position.Y, center.SpatialReference);
        }

        /// <summary>
        /// Plain Euclidean distance in map units.
        /// </summary>
        private static double Distance(PointD first, PointD second)
        {
            return Math.Sqrt(Math.Pow(first.X - second.X, 2) + Math.Pow(first.Y - second.Y, 2));
        }

        /// <summary>
        /// Collects candidate keys from the anchor's cell and its eight surrounding cells without
        /// checking distance, which the caller does. The anchor's own cell always exists because
        /// every key was added to its cell, while the other cells are read only if present. The
        /// anchor is filtered out only in its own cell, the only cell that can hold it.
        /// </summary>
        private static List<PointKey> GetNeighbors(Dictionary<GridCell, List<PointKey>> grid, PointKey anchor, int shift)
        {
            var filter = new AnchorFilter();
            filter.Anchor = anchor;
            List<PointKey> neighbors = new List<PointKey>();

            GridCell start = default(GridCell);
            start.Column = (int)filter.Anchor.Location.X >> shift;
            start.Row = (int)filter.Anchor.Location.Y >> shift;
            GridCell cell = start;
            neighbors.AddRange(grid[cell].Where(filter.IsNotAnchor));

            // Visits these offsets in order: row +1 and row -1, then column +1 with rows -1, 0,
            // +1, then column -1 with rows +1, 0, -1. This covers all eight neighbors once.
            cell.Row++;
            if (grid.ContainsKey(cell))
            {
                neighbors.AddRange(grid[cell]);
            }

            cell.Row -= 2;
            if (grid.ContainsKey(cell))
            {
                neighbors.AddRange(grid[cell]);
            }

            cell.Column++;
            if (grid.ContainsKey(cell))
            {
                neighbors.AddRange(grid[cell]);
            }

            cell.Row++;
            if (grid.ContainsKey(cell))
            {
                neighbors.AddRange(grid[cell]);
            }

            cell.Row++;
            if (grid.ContainsKey(cell))
            {
                neighbors.AddRange(grid[cell]);
            }

            cell.Column -= 2;
            if (grid.ContainsKey(cell))
            {
                neighbors.AddRange(grid[cell]);
            }

            cell.Row--;
            if (grid.ContainsKey(cell))
            {
                neighbors.AddRange(grid[cell]);
            }

            cell.Row--;
            if (grid.ContainsKey(cell))
            {
                neighbors.AddRange(grid[cell]);
            }

            return neighbors;
        }

        /// <summary>
        /// Grid key compared by Column and Row. Equal cells hash alike, so Dictionary lookups reach
        /// the same point list.
        /// </summary>
        internal struct GridCell
        {
            public int Column;
            public int Row;
            public override bool Equals(object obj)
            {
                var other = (GridCell)obj;
                return other.Column == this.Column && other.Row == this.Row;
            }

            public override int GetHashCode()
            {
                return HashCode.Combine(this.Column, this.Row);
            }
        }

        /// <summary>
        /// Shared state for the pattern pass: Degrees maps input index to group label, and Points
        /// holds the keys in input order. AssignDegree and DisperseGroup read this state.
        /// </summary>
        internal sealed class DispersionContext
        {
            public Dictionary<int, int> Degrees;
            public LayoutAlgorithm Layout;
            public List<PointKey> Points;
            public double MinSpacing;
            public double MaxDistance;
            internal void AssignDegree(PointKey point)
            {
                point.Sequence = this.Degrees[point.Index];
            }

            internal void DisperseGroup(int degree)
            {
                var matcher = new DegreeMatcher();
                matcher.Degree = degree;
                // Where is lazy, so the layout receives the group's keys as it enumerates them.
                this.Layout(this.Points.Where(matcher.HasDegree), this.MinSpacing, this.MaxDistance);
            }
        }

        /// <summary>
        /// Holds the two labels being merged. The First/Second predicates count members and the Key
        /// variants pick which entries to relabel, although each pair tests the same label.
        /// </summary>
        internal sealed class GroupPair
        {
            public int GroupA;
            public int GroupB;
            internal bool MatchesFirstGroup(KeyValuePair<int, int> entry)
            {
                return entry.Value == this.GroupA;
            }

            internal bool MatchesSecondGroup(KeyValuePair<int, int> entry)
            {
                return entry.Value == this.GroupB;
            }

            internal bool MatchesSecondGroupKey(KeyValuePair<int, int> entry)
            {
                return entry.Value == this.GroupB;
            }

            internal bool MatchesFirstGroupKey(KeyValuePair<int, int> entry)
            {
                return entry.Value == this.GroupA;
            }
        }

        /// <summary>
        /// Gathers the dictionary keys, which are input indices, of the entries to relabel. Both
        /// methods do the same thing.
        /// </summary>
        internal sealed class KeyIndexCollector
        {
            public List<int> Indices;
            internal void CollectKeyIndex(KeyValuePair<int, int> entry)
            {
                this.Indices.Add(entry.Key);
            }

            internal void CollectKeyIndexAgain(KeyValuePair<int, int> entry)
            {
                this.Indices.Add(entry.Key);
            }
        }

        /// <summary>
        /// Selects keys whose Sequence equals one group label.
        /// </summary>
        internal sealed class DegreeMatcher
        {
            public int Degree;
            internal bool HasDegree(PointKey point)
            {
                return point.Sequence == this.Degree;
            }
        }

        /// <summary>
        /// Excludes the anchor by Index rather than by location, so other points at the same
        /// coordinates still count as neighbors.
        /// </summary>
        internal sealed class AnchorFilter
        {
            public PointKey Anchor;
            internal bool IsNotAnchor(PointKey point)
            {
                return point.Index != this.Anchor.Index;
            }
        }
    }
}
