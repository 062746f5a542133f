/*
 * Produces sample points for a request read from the shared context. A polyline geometry is filled
 * through a grid clipped to the shape; otherwise a rectangular extent is filled through a plain
 * grid; with neither, nothing is produced. Both grids use ceil(sqrt(count)) divisions per side and
 * shrink each cell toward its centre by 1 minus the randomness, so randomness 0 puts points at
 * cell centres and 1 lets them fall anywhere in the cell. The extent path picks unused cells at
 * random and draws one point per cell, rebuilding the grid when every cell has been used. The
 * polyline path places a point in every cell up front, and its enumerator pushes the points
 * outward until no more than the requested count lie inside. All work is deferred to the returned
 * enumerators, which carry their inputs as fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class FeatureGenerator2 : FeatureGenerator
    {
        public FeatureGenerator2(int? seed) : base(seed)
        {
        }

        /// <summary>
        /// Polyline input wins over the extent even when both are set. The polyline call passes
        /// three times the count ahead of the count itself.
        /// </summary>
        public override IEnumerable<Point> Export(ProgressNotifier progress = null)
        {
            NativeGeometry geometry = GeometryReader.GetGeometry(context);
            Envelope2 extent = PolylineReader.GetExtent(context);
            long count = PointCountReader.GetCount(context);
            if (geometry is PolylineGeometry polyline)
            {
                return EnumeratePolylineFeatures(polyline, 3 * count, count, progress);
            }
            if (extent != null)
            {
                return EnumerateFeatures(extent, count, progress);
            }
            return Enumerable.Empty<Point>();
        }

        /// <summary>
        /// Returns an enumerator in state -2, so the first GetEnumerator on this thread reuses it.
        /// No cells are built until the first MoveNext, and progress is reported as a percentage of
        /// count.
        /// </summary>
        public IEnumerable<Point> EnumerateFeatures(Envelope2 extent, long count, ProgressNotifier progress = null)
        {
            GeneratedFeatureEnumerator enumerator = GeneratedEnumeratorFactory.Create(-2);
            enumerator.owner = this;
            enumerator.Source = extent;
            enumerator.Length = count;
            enumerator.ProgressTarget = progress;
            return enumerator;
        }

        /// <summary>
        /// As with EnumerateFeatures, nothing runs until enumeration; the enumerator builds, thins
        /// and yields the polyline cells itself.
        /// </summary>
        private IEnumerable<Point> EnumeratePolylineFeatures(PolylineGeometry polyline, long candidateCount, long count, ProgressNotifier progress = null)
        {
            SegmentFeatureEnumerator enumerator = SegmentEnumeratorFactory.Create(-2);
            enumerator.owner = this;
            enumerator.Source = polyline;
            enumerator.Length = count;
            return enumerator;
        }

        /// <summary>
        /// Returns the index of a random cell whose usage count is still 0, or -1 once every cell
        /// has been used. The first zero found is the lower bound of the random range, and
        /// candidates are redrawn until a zero entry is hit; FindIndex has already shown that one
        /// exists at or after that bound.
        /// </summary>
        private int PickCellIndex(int[] counts)
        {
            // The zero test is cached in a static field so repeated calls reuse one delegate.
            Predicate<int> isZero = PredicateCache.IsZeroPredicate;
            if (isZero == null)
            {
                isZero = (int x) => x == 0;
                PredicateCache.IsZeroPredicate = isZero;
            }
            int index = Array.FindIndex(counts, isZero);
            if (index < 0)
            {
                return index;
            }
            while (true)
            {
                int candidate = RandomIndex.Next(random, index, counts.Length - 1);
                if (counts[candidate] == 0)
                {
                    return candidate;
                }
            }
        }

        /// <summary>
        /// Draws the point for one envelope cell without storing it. With randomness 0 the cell
        /// centre is returned; for example, a cell from (0,0) to (2,4) gives (1,2). Full cells take
        /// an x drawn between xMin and xMax and a y between yMin and yMax from the shared random
        /// source. Partial cells, such as the single whole-extent cell, redraw until the point lies
        /// within the given extent. Any other size yields null.
        /// </summary>
        private Point CreateCellPoint(LayerEntry cell, Envelope2 extent)
        {
            Envelope2 cellExtent = EntryExtentReader.GetExtent(cell);
            double xMin = DescriptorKeyReader.GetXMin(cellExtent);
            double yMin = FieldReader.GetYMin(cellExtent);
            double xMax = FieldReaderA.GetXMax(cellExtent);
            double yMax = FieldReaderB.GetYMax(cellExtent);
            if (RandomnessReader.GetRandomness(context) == 0.0)
            {
                return SingletonHolder2014.CreatePoint((xMin + xMax) / 2.0, (yMin + yMax) / 2.0);
            }
            switch (EntrySizeReader.GetSize(cell))
            {
                case Size.Full:
                    {
                        double x = RandomRange.Between(SingletonHolder2902.NextDouble(random), xMin, xMax);
                        double y = RandomRange.Between(SingletonHolder2902.NextDouble(random), yMin, yMax);
                        return SingletonHolder2014.CreatePoint(x, y);
                    }
                case Size.Partial:
                    {
                        Point point;
                        // Keeps drawing until the point passes EnvelopeContainmentCheck against
                        // the whole extent.
                        do
                        {
                            double x = RandomRange.Between(SingletonHolder2902.NextDouble(random), xMin, xMax);
                            double y = RandomRange.Between(SingletonHolder2902.NextDouble(random), yMin, yMax);
                            point = SingletonHolder2014.CreatePoint(x, y);
                        }
                        while (!EnvelopeContainmentCheck.Contains(point, extent));
                        return point;
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Works like CreateCellPoint, using the same centre or random draw, but also writes the
        /// result onto the cell. Later thinning and the final yield read each cell's point back
        /// from the entry. Partial cells redraw until the point is inside the polyline; any other
        /// size stores and returns null.
        /// </summary>
        private Point PlaceCellPoint(LayerEntry cell, PolylineGeometry polyline)
        {
            Envelope2 cellExtent = EntryExtentReader.GetExtent(cell);
            double xMin = DescriptorKeyReader.GetXMin(cellExtent);
            double yMin = FieldReader.GetYMin(cellExtent);
            double xMax = FieldReaderA.GetXMax(cellExtent);
            double yMax = FieldReaderB.GetYMax(cellExtent);
            Point point;
            if (RandomnessReader.GetRandomness(context) == 0.0)
            {
                EntryPointWriter.SetPoint(cell, point = SingletonHolder2014.CreatePoint((xMin + xMax) / 2.0, (yMin + yMax) / 2.0));
                return point;
            }
            switch (EntrySizeReader.GetSize(cell))
            {
                case Size.Full:
                    {
                        double x = RandomRange.Between(SingletonHolder2902.NextDouble(random), xMin, xMax);
                        double y = RandomRange.Between(SingletonHolder2902.NextDouble(random), yMin, yMax);
                        EntryPointWriter.SetPoint(cell, point = SingletonHolder2014.CreatePoint(x, y));
                        return point;
                    }
                case Size.Partial:
                    {
                        do
                        {
                            double x = RandomRange.Between(SingletonHolder2902.NextDouble(random), xMin, xMax);
                            double y = RandomRange.Between(SingletonHolder2902.NextDouble(random), yMin, yMax);
                            point = SingletonHolder2014.CreatePoint(x, y);
                        }
                        while (!SegmentBoundaryCheck.IsInside(point, polyline, false));
                        EntryPointWriter.SetPoint(cell, point);
                        return point;
                    }
                default:
                    EntryPointWriter.SetPoint(cell, null);
                    return null;
            }
        }

        /// <summary>
        /// Moves every cell point along the line through center by its own distance times
        /// step/maxDistance, so points farther out move farther. Direction +1 points away from the
        /// centre; -1 turns the angle by half a turn and pulls toward it. Example: maxDistance 10
        /// and step 2 give ratio 0.2, so a point at offset (3,4), distance 5, moves 1 unit outward
        /// to offset (3.6,4.8).
        /// </summary>
        private static void ScaleEntries(Point center, List<LayerEntry> entries, double maxDistance, double step, int direction)
        {
            double centerX = SingletonHolder2204.GetX(center);
            double centerY = SingletonHolder2214.GetY(center);
            double ratio = step / maxDistance;
            List<LayerEntry>.Enumerator enumerator = EntryListEnumerator.GetEnumerator(entries);
            try
            {
                while (EntryListAdvance.MoveNext(ref enumerator))
                {
                    LayerEntry current = EntryListCurrent.Get(ref enumerator);
                    Point point = EntryPointReader.GetPoint(current);
                    double x = SingletonHolder2204.GetX(point);
                    double y = SingletonHolder2214.GetY(point);
                    double dx = x - centerX;
                    double dy = y - centerY;
                    // Multiplying both offsets by direction before Atan2 turns the angle around
                    // when direction is -1, while the distance below stays unchanged.
                    double angle = CoordinateScaler.nvc(dy * (double)direction, dx * (double)direction);
                    double distance = SingletonHolder0392.rsj(dx * dx + dy * dy) * ratio;
                    double newX = x + distance * SingletonHolder0232.rrd(angle);
                    double newY = y + distance * SingletonHolder0222.rrb(angle);
                    EntryPointWriter.SetPoint(current, SingletonHolder2014.CreatePoint(newX, newY));
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }

        /// <summary>
        /// Re-tests every cell point against the polyline and returns how many are inside. Each
        /// flag is cleared first, so after a scale pass the flags describe only the current
        /// positions, and the final yield filters on them.
        /// </summary>
        private int CountInsideEntries(PolylineGeometry polyline, List<LayerEntry> entries)
        {
            int count = 0;
            List<LayerEntry>.Enumerator enumerator = EntryListEnumerator.GetEnumerator(entries);
            try
            {
                while (EntryListAdvance.MoveNext(ref enumerator))
                {
                    LayerEntry current = EntryListCurrent.Get(ref enumerator);
                    EntryFlagWriter.SetInside(current, false);
                    if (SegmentBoundaryCheck.IsInside(EntryPointReader.GetPoint(current), polyline, false))
                    {
                        count++;
                        EntryFlagWriter.SetInside(current, true);
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            return count;
        }

        /// <summary>
        /// Returns the largest distance from center to any cell point. The comparison runs on
        /// squared distances, and a single square root is taken at the end.
        /// </summary>
        private static double MaxDistance(Point center, List<LayerEntry> entries)
        {
            double centerX = SingletonHolder2204.GetX(center);
            double centerY = SingletonHolder2214.GetY(center);
            double maxSquared = double.MinValue;
            List<LayerEntry>.Enumerator enumerator = EntryListEnumerator.GetEnumerator(entries);
            try
            {
                while (EntryListAdvance.MoveNext(ref enumerator))
                {
                    Point point = EntryPointReader.GetPoint(EntryListCurrent.Get(ref enumerator));
                    double x = SingletonHolder2204.GetX(point);
                    double y = SingletonHolder2214.GetY(point);
                    double dx = centerX - x;
                    double dy = centerY - y;
                    double squared = dx * dx + dy * dy;
                    if (squared > maxSquared)
                    {
                        maxSquared = squared;
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            return SingletonHolder0392.rsj(maxSquared);
        }

        /// <summary>
        /// Builds the polyline grid. divisions is ceil(sqrt(count)): for count 10, floor gives 3
        /// and 9 &lt; 10 bumps it to 4, while count 9 stays at 3. The cell side is sqrt(polygon
        /// area)/divisions, but cells are laid over the whole extent, so there can be more grid
        /// positions than count. For example, a 10 by 10 extent with area 50 and count 9 gives a
        /// side of about 2.36 and a 5 by 5 grid. Cells that do not touch the polyline are dropped,
        /// and every kept cell gets its point before return.
        /// </summary>
        private List<LayerEntry> CreatePolylineCells(PolylineGeometry polyline, long count)
        {
            Envelope2 extent = PolylineReader.GetExtent(context);
            double randomness = RandomnessReader.GetRandomness(context);
            double tolerance = ToleranceReader.GetTolerance(context);
            List<LayerEntry> cells = EntryListFactory.Create((int)count);
            double divisions = SharedInstanceHolder248.Floor(SingletonHolder0392.rsj(count));
            if (divisions * divisions < (double)count)
            {
                divisions += 1.0;
            }
            // A single division means one Partial cell covering the whole extent. It keeps the
            // extent centre as its point and returns before the placement loop.
            if (divisions == 1.0)
            {
                LayerEntry single = EntryFactory.Create();
                EntryExtentWriter.SetExtent(single, extent);
                EntrySizeWriter.SetSize(single, Size.Partial);
                Point center = PointFactory.Create();
                PointXWriter.SetX(center, (FieldReaderA.GetXMax(extent) + DescriptorKeyReader.GetXMin(extent)) / 2.0);
                PointYWriter.SetY(center, (FieldReaderB.GetYMax(extent) + FieldReader.GetYMin(extent)) / 2.0);
                EntryPointWriter.SetPoint(single, center);
                EntryListAdd.Add(cells, single);
                return cells;
            }
            // Each edge moves toward the cell centre by shrink times the half-size, leaving a cell
            // randomness times the original size. Example: side 4 and randomness 0.25 give shrink
            // 0.75, so each edge moves 1.5 and the cell becomes 1 wide around the same centre.
            double shrink = 1.0 - randomness;
            double cellSize = SingletonHolder0392.rsj(PolylineAreaReader.GetArea(polyline)) / divisions;
            double left = DescriptorKeyReader.GetXMin(extent);
            double right = FieldReaderA.GetXMax(extent);
            // The tolerance test stops a column or row from being started when only floating-point
            // leftover remains between the running edge and the extent's maximum.
            while (left < right && AbsoluteValueHelper.Abs(right - left) > tolerance)
            {
                for (double bottom = FieldReader.GetYMin(extent), top = FieldReaderB.GetYMax(extent); bottom < top && AbsoluteValueHelper.Abs(top - bottom) > tolerance; bottom += cellSize)
                {
                    double cellXMin = left;
                    double cellYMin = bottom;
                    double cellXMax = left + cellSize;
                    double cellYMax = bottom + cellSize;
                    double centerX = (cellXMin + cellXMax) / 2.0;
                    double centerY = (cellYMin + cellYMax) / 2.0;
                    cellXMin += (centerX - cellXMin) * shrink;
                    cellXMax -= (cellXMax - centerX) * shrink;
                    cellYMin += (centerY - cellYMin) * shrink;
                    cellYMax -= (cellYMax - centerY) * shrink;
                    Envelope2 cellExtent = SingletonHolder2194.CreateEnvelope(cellXMin, cellXMax, cellYMin, cellYMax);
                    // Only cells the intersection check accepts are kept.
                    if (!Intersects(polyline, cellExtent))
                    {
                        continue;
                    }
                    // A cell is Full when the cover check passes; otherwise it stays as Partial
                    // only if the partial check also passes.
                    Size size = Size.Partial;
                    if (IsCovered(polyline, cellExtent))
                    {
                        size = Size.Full;
                    }
                    else if (!IsPartial(polyline, cellExtent))
                    {
                        continue;
                    }
                    LayerEntry cell = EntryFactory.Create();
                    EntryExtentWriter.SetExtent(cell, cellExtent);
                    EntrySizeWriter.SetSize(cell, size);
                    EntryListAdd.Add(cells, cell);
                }
                left += cellSize;
            }
            // Every kept cell receives its point now, so the enumerator can count and move the
            // points before yielding any.
            List<LayerEntry>.Enumerator enumerator = EntryListEnumerator.GetEnumerator(cells);
            try
            {
                while (EntryListAdvance.MoveNext(ref enumerator))
                {
                    LayerEntry current = EntryListCurrent.Get(ref enumerator);
                    PlaceCellPoint(current, polyline);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            return cells;
        }

        /// <summary>
        /// Treats the cell and polyline as overlapping when any point of the cell lies inside the
        /// polyline or any polyline point lies within the cell. The state object carries both
        /// shapes so its methods can be passed to Any.
        /// </summary>
        private bool Intersects(PolylineGeometry polyline, Envelope2 extent)
        {
            ContainsFilterState state = ContainsFilterStateFactory.Create();
            state.Target = extent;
            state.Source = polyline;
            return EntryItemsReader.GetPoints(state.Target).Any(state.MatchesSource) || EntryItemsReader.GetPoints(state.Source).Any(state.MatchesTarget);
        }

        /// <summary>
        /// A cell is covered when all of its points are inside the polyline and no polyline point
        /// lies within the cell. If the first test fails, the second is not run.
        /// </summary>
        private bool IsCovered(PolylineGeometry polyline, Envelope2 extent)
        {
            CoveredFilterState state = CoveredFilterStateFactory.Create();
            state.Source = polyline;
            state.Target = extent;
            if (EntryItemsReader.GetPoints(state.Target).All(state.MatchesSource))
            {
                return !EntryItemsReader.GetPoints(state.Source).Any(state.MatchesTarget);
            }
            return false;
        }

        /// <summary>
        /// Detects a cell that straddles the polyline boundary. First, each polyline point is
        /// classed as in the cell's interior or outside the cell, with boundary points counting as
        /// neither; one of each is enough. Otherwise the cell's points are tested against the
        /// polyline: a point inside with the true flag counts as inside, and a point failing even
        /// with false counts as outside.
        /// </summary>
        private bool IsPartial(PolylineGeometry polyline, Envelope2 extent)
        {
            bool hasInside = false;
            bool hasOutside = false;
            Point[] points = EntryItemsReader.GetPoints(polyline);
            for (int i = 0; i < points.Length; i++)
            {
                Point point = points[i];
                if (EnvelopeInteriorCheck.IsInterior(point, extent))
                {
                    hasInside = true;
                }
                else if (!EnvelopeContainmentCheck.Contains(point, extent))
                {
                    hasOutside = true;
                }
            }
            if (hasInside && hasOutside)
            {
                return true;
            }
            // Both flags are reset so the second pass decides on its own.
            hasInside = false;
            hasOutside = false;
            points = EntryItemsReader.GetPoints(extent);
            for (int i = 0; i < points.Length; i++)
            {
                Point point = points[i];
                if (SegmentBoundaryCheck.IsInside(point, polyline, true))
                {
                    hasInside = true;
                }
                else if (!SegmentBoundaryCheck.IsInside(point, polyline, false))
                {
                    hasOutside = true;
                }
            }
            return hasInside && hasOutside;
        }

        /// <summary>
        /// Builds the extent grid with the same divisions rule, but cell width and height are the
        /// extent's sides divided by divisions. For a 10 by 6 extent and count 10 (4 divisions),
        /// cells start 2.5 by 1.5 before shrinking. All cells are Full and carry no point yet; the
        /// enumerator draws points on demand.
        /// </summary>
        private List<LayerEntry> CreateEnvelopeCells(Envelope2 extent, long count)
        {
            double randomness = RandomnessReader.GetRandomness(context);
            double tolerance = ToleranceReader.GetTolerance(context);
            List<LayerEntry> cells = EntryListFactory.Create((int)count);
            double divisions = SharedInstanceHolder248.Floor(SingletonHolder0392.rsj(count));
            if (divisions * divisions < (double)count)
            {
                divisions += 1.0;
            }
            // With one division the whole extent becomes a single Partial cell, so its draws are
            // checked against the extent.
            if (divisions == 1.0)
            {
                LayerEntry single = EntryFactory.Create();
                EntryExtentWriter.SetExtent(single, extent);
                EntrySizeWriter.SetSize(single, Size.Partial);
                EntryListAdd.Add(cells, single);
                return cells;
            }
            double shrink = 1.0 - randomness;
            double cellWidth = (FieldReaderA.GetXMax(extent) - DescriptorKeyReader.GetXMin(extent)) / divisions;
            double cellHeight = (FieldReaderB.GetYMax(extent) - FieldReader.GetYMin(extent)) / divisions;
            double left = DescriptorKeyReader.GetXMin(extent);
            double right = FieldReaderA.GetXMax(extent);
            // As in the polyline grid, the tolerance keeps rounding drift from adding an extra
            // column or row.
            while (left < right && AbsoluteValueHelper.Abs(right - left) > tolerance)
            {
                for (double bottom = FieldReader.GetYMin(extent), top = FieldReaderB.GetYMax(extent); bottom < top && AbsoluteValueHelper.Abs(top - bottom) > tolerance; bottom += cellHeight)
                {
                    double cellXMin = left;
                    double cellYMin = bottom;
                    double cellXMax = left + cellWidth;
                    double cellYMax = bottom + cellHeight;
                    double centerX = (cellXMin + cellXMax) / 2.0;
                    double centerY = (cellYMin + cellYMax) / 2.0;
                    cellXMin += (centerX - cellXMin) * shrink;
                    cellXMax -= (cellXMax - centerX) * shrink;
                    cellYMin += (centerY - cellYMin) * shrink;
                    cellYMax -= (cellYMax - centerY) * shrink;
                    LayerEntry cell = EntryFactory.Create();
                    EntryExtentWriter.SetExtent(cell, SingletonHolder2194.CreateEnvelope(cellXMin, cellXMax, cellYMin, cellYMax));
                    EntrySizeWriter.SetSize(cell, Size.Full);
                    EntryListAdd.Add(cells, cell);
                }
                left += cellWidth;
            }
            return cells;
        }
    }
}
