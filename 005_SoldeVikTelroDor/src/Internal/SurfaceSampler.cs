/*
 * Generates sample points for the source, either spread over a rectangular extent or placed inside
 * a polygon, and hands them out lazily with yield. Execute picks the path from the source
 * geometry: a Polyline2 goes to the polygon iterator, otherwise a non-null extent goes to the grid
 * iterator, otherwise nothing is produced. Both paths cut the area into a grid of roughly count
 * cells, shrink each cell around its centre by the source randomness, and draw one point per cell.
 * The grid path hands cells out in random order, while the polygon path pushes all cell points
 * outward from the extent centre until no more than count remain inside the polygon.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal sealed class SurfaceSampler : FeatureGeneratorBase {

    public SurfaceSampler(int? tolerance) : base(tolerance) { }


    public override IEnumerable<MapPoint2> Execute(ProgressCallbackOptional progress = null) {
        var geom = source.Geometry;
        var envelope = source.Extent;
        var count = source.Count;

        // Points are only computed when the result is enumerated, since both iterators use yield.
        if (geom is Polyline2 polygon) {
            return CreatePolygonPointIterator(polygon, count * 3L, count, progress);
        } else if (envelope != null) {
            return CreatePointIterator(envelope, count, progress);
        } else {
            return Enumerable.Empty<MapPoint2>();
        }
    }


    /// <summary>
    /// Generates the requested number of points inside the extent, one grid cell at a time.
    /// </summary>
    public IEnumerable<MapPoint2> CreatePointIterator(Envelope3 extent, long count, ProgressCallbackOptional progress = null) {
        // CreateGridCells rounds count up to the next square grid: for count 10, divisions is 4
        // and the extent normally becomes 16 cells, so six stay unused.
        var cells = CreateGridCells(extent, count);
        // hits counts how often each cell has been used; zero marks a free cell.
        var hits = new int[cells.Count];
        var generated = 0;

        while (generated < count) {
            var index = PickEmptyCell(hits);
            // Once every cell has a point, a fresh grid is built for only the points still
            // missing, so later points spread over the whole extent again instead of doubling up
            // in old cells.
            if (index < 0) {
                cells = CreateGridCells(extent, count - generated);
                hits = new int[cells.Count];
                index = PickEmptyCell(hits);
            }

            var point = CreatePoint(cells[index], extent);
            hits[index]++;
            generated++;
            yield return point;

            // Progress is reported only when the consumer asks for the next point, so the 100
            // percent report comes when enumeration moves past the last point.
            var percent = generated * 100d / count;
            if (progress != null)
                progress.Report(Convert.ToInt32(percent));
        }
    }


    /// <summary>
    /// Generates points inside the polygon. The cell points are pushed away from the centre until
    /// no more than the requested number of them lies inside the polygon.
    /// </summary>
    private IEnumerable<MapPoint2> CreatePolygonPointIterator(Polyline2 polygon, long candidateCount, long count, ProgressCallbackOptional progress = null) {
        // No cells are built for a zero count.
        if (count == 0L)
            yield break;

        var extent = source.Extent;
        var cells = CreatePolygonCells(polygon, count);
        // Marks which cell points start inside; if that is already at most count, the loop below
        // is skipped and those points are returned as they are.
        var inside = CountInside(polygon, cells);
        var center = new MapPoint2();
        center.X = (extent.XMin + extent.XMax) / 2d;
        center.Y = (extent.YMin + extent.YMax) / 2d;
        var maxDistance = GetMaxDistance(center, cells);
        var height = extent.YMax - extent.YMin;
        var width = extent.XMax - extent.XMin;
        // The first step is the gap between the farthest cell point and a corner of the extent,
        // plus twice the tolerance: for a 10 by 10 extent with the farthest point 5 from the
        // centre that is about 7.07 - 5 + 2 * tolerance, moving that point roughly to the corner.
        var step = Math.Sqrt((height * height + width * width) / 4d) - maxDistance + 2d * source.Tolerance;
        var excess = inside - count;
        var lastInside = inside;
        var growth = 1.1;

        while (inside > count) {
            // excess is positive whenever the loop runs, so points are pushed away from the
            // centre, and each pass drops the points that leave the polygon.
            var direction = Math.Sign(excess);
            ScalePoints(center, cells, maxDistance, step, direction);
            inside = CountInside(polygon, cells);
            excess = inside - count;
            // Halves the step when the number of inside points has moved past the target.
            if (direction != Math.Sign(excess))
                step /= 2d;

            // When a pass changed nothing, the step grows by growth, and growth itself rises 10
            // percent each time: 1.1, then 1.21, then 1.331. Once the count changes again, growth
            // is cut by 10 percent and reset to 1.1 if it falls below 1.
            if (lastInside == inside) {
                step *= growth;
                growth *= 1.1;
            } else {
                lastInside = inside;
                growth *= 0.9;
                if (growth < 1d)
                    growth = 1.1;
            }
        }

        // IsInside was set by the last CountInside call, so only points inside the polygon at
        // their final positions are returned.
        foreach (var cell in cells.Where(c => c.IsInside)) {
            yield return cell.Point;
        }
    }


    /// <summary>
    /// Returns a random index of a cell that has not been used yet, or a negative value if all cells are used.
    /// </summary>
    private int PickEmptyCell(int[] hits) {
        // Draws start at the first free cell so they skip the used run at the front, and they
        // repeat until they hit a free cell.
        var first = Array.FindIndex(hits, h => h == 0);
        if (first < 0)
            return first;

        int index;
        do {
            index = random.Next(first, hits.Length - 1);
        } while (hits[index] != 0);

        return index;
    }


    /// <summary>
    /// Creates a point inside the cell, keeping it inside the extent for cells on the edge.
    /// </summary>
    private MapPoint2 CreatePoint(AlignmentResult cell, Envelope3 extent) {
        var bounds = cell.Extent;
        var xMin = bounds.XMin;
        var yMin = bounds.YMin;
        var xMax = bounds.XMax;
        var yMax = bounds.YMax;

        // With zero randomness the shrunk cell has no size, so its centre is used directly.
        if (source.Randomness == 0d)
            return new MapPoint2((xMin + xMax) / 2d, (yMin + yMax) / 2d);

        var kind = cell.Kind;
        if (kind == CompressionKind.Inside) {
            var x = xMin + random.NextDouble() * (xMax - xMin);
            var y = yMin + random.NextDouble() * (yMax - yMin);
            return new MapPoint2(x, y);
        }

        // Boundary cells come from the single-cell case, whose cell is the whole extent; points
        // are redrawn until one lies inside the extent.
        if (kind == CompressionKind.Boundary) {
            MapPoint2 point;
            do {
                var x = xMin + random.NextDouble() * (xMax - xMin);
                var y = yMin + random.NextDouble() * (yMax - yMin);
                point = new MapPoint2(x, y);
            } while (!point.IsWithin(extent));

            return point;
        }

        // Any other kind gets no point.
        return null;
    }


    /// <summary>
    /// Places a point inside the cell, keeping it inside the polygon for cells on the edge, and stores it on the cell.
    /// </summary>
    private MapPoint2 PlacePoint(AlignmentResult cell, Polyline2 polygon) {
        MapPoint2 point;
        var bounds = cell.Extent;
        var xMin = bounds.XMin;
        var yMin = bounds.YMin;
        var xMax = bounds.XMax;
        var yMax = bounds.YMax;

        if (source.Randomness == 0d) {
            cell.Point = point = new MapPoint2((xMin + xMax) / 2d, (yMin + yMax) / 2d);
            return point;
        }

        var kind = cell.Kind;
        if (kind == CompressionKind.Inside) {
            var x = xMin + random.NextDouble() * (xMax - xMin);
            var y = yMin + random.NextDouble() * (yMax - yMin);
            cell.Point = point = new MapPoint2(x, y);
            return point;
        }

        // Points on boundary cells are redrawn until one falls inside the polygon, so a cell that
        // barely overlaps it can take many draws.
        if (kind == CompressionKind.Boundary) {
            do {
                var x = xMin + random.NextDouble() * (xMax - xMin);
                var y = yMin + random.NextDouble() * (yMax - yMin);
                point = new MapPoint2(x, y);
            } while (!point.IsWithin(polygon, false));

            cell.Point = point;
            return point;
        }

        // Clears any earlier point so the cell does not keep a stale one.
        cell.Point = null;
        return null;
    }


    /// <summary>
    /// Moves the cell points along the line from the centre, by a share of their distance to it.
    /// </summary>
    private static void ScalePoints(MapPoint2 center, List<AlignmentResult> cells, double maxDistance, double step, int direction) {
        var centerX = center.X;
        var centerY = center.Y;
        // factor makes the farthest point, at maxDistance, move by exactly step and every other
        // point by the same share of its own distance: a point at half maxDistance moves step / 2.
        var factor = step / maxDistance;

        foreach (var cell in cells) {
            var point = cell.Point;
            var x = point.X;
            var y = point.Y;
            var dx = x - centerX;
            var dy = y - centerY;
            // Negating both differences turns the angle around, so direction 1 moves points away
            // from the centre and -1 towards it; a point exactly at the centre has zero offset and
            // stays put.
            var angle = Math.Atan2(dy * direction, dx * direction);
            var offset = Math.Sqrt(dx * dx + dy * dy) * factor;
            cell.Point = new MapPoint2(x + offset * Math.Cos(angle), y + offset * Math.Sin(angle));
        }
    }


    /// <summary>
    /// Returns how many cell points lie inside the polygon and marks those cells.
    /// </summary>
    private int CountInside(Polyline2 polygon, List<AlignmentResult> cells) {
        var count = 0;
        foreach (var cell in cells) {
            // Clears the flag first so it reflects only the current positions.
            cell.IsInside = false;
            if (cell.Point.IsWithin(polygon, false)) {
                count++;
                cell.IsInside = true;
            }
        }

        return count;
    }


    /// <summary>
    /// Returns the largest distance between the centre and a cell point.
    /// </summary>
    private static double GetMaxDistance(MapPoint2 center, List<AlignmentResult> cells) {
        var centerX = center.X;
        var centerY = center.Y;
        // Squared distances are compared and the root taken once at the end; starting from
        // double.MinValue lets the first cell always set the maximum.
        var max = double.MinValue;

        foreach (var cell in cells) {
            var point = cell.Point;
            var x = point.X;
            var y = point.Y;
            var dx = centerX - x;
            var dy = centerY - y;
            var distance = dx * dx + dy * dy;
            if (distance > max)
                max = distance;
        }

        return Math.Sqrt(max);
    }


    /// <summary>
    /// Splits the extent of the source into square cells and keeps those inside or on the edge of the polygon.
    /// </summary>
    private List<AlignmentResult> CreatePolygonCells(Polyline2 polygon, long count) {
        var extent = source.Extent;
        var randomness = source.Randomness;
        var tolerance = source.Tolerance;
        var cells = new List<AlignmentResult>((int)count);
        // divisions is the square root of count rounded up, so divisions squared is the smallest
        // square grid holding count cells: count 10 gives 4.
        var divisions = Math.Floor(Math.Sqrt(count));
        if (divisions * divisions < count)
            divisions++;

        // A single cell covers the whole extent and takes its centre as its point without going
        // through PlacePoint.
        if (divisions == 1d) {
            var single = new AlignmentResult();
            single.Extent = extent;
            single.Kind = CompressionKind.Boundary;
            var center = new MapPoint2();
            center.X = (extent.XMax + extent.XMin) / 2d;
            center.Y = (extent.YMax + extent.YMin) / 2d;
            single.Point = center;
            cells.Add(single);
            return cells;
        }

        // Each side is pulled towards the cell centre by 1 - randomness of its half-width, leaving
        // a box randomness times the cell size: with randomness 0.25 a cell from 0 to 4 becomes
        // 1.5 to 2.5.
        var shrink = 1d - randomness;
        // Cells are square and sized from the polygon area, so divisions squared cells cover that
        // area: area 100 and count 10 give size 2.5. The whole extent is still stepped corner to
        // corner, so a polygon filling little of its extent yields more raw cells, which the tests
        // below thin out.
        var size = Math.Sqrt(polygon.Area) / divisions;
        var x = extent.XMin;
        var xMax = extent.XMax;

        // The tolerance check stops a last column or row when floating-point steps leave a sliver
        // no wider than tolerance before the edge.
        while (x < xMax && Math.Abs(xMax - x) > tolerance) {
            for (double y = extent.YMin, yMax = extent.YMax; y < yMax && Math.Abs(yMax - y) > tolerance; y += size) {
                var left = x;
                var bottom = y;
                var right = x + size;
                var top = y + size;
                var centerX = (left + right) / 2d;
                var centerY = (bottom + top) / 2d;
                left += (centerX - left) * shrink;
                right -= (right - centerX) * shrink;
                bottom += (centerY - bottom) * shrink;
                top -= (top - centerY) * shrink;
                var bounds = new Envelope3(left, right, bottom, top);

                // Cells with no corner in the polygon and no polygon vertex in them are dropped;
                // wholly inside cells become Inside, and of the rest only those CrossesBoundary
                // accepts are kept as Boundary.
                if (!Intersects(polygon, bounds))
                    continue;

                var kind = CompressionKind.Boundary;
                if (IsInside(polygon, bounds))
                    kind = CompressionKind.Inside;
                else if (!CrossesBoundary(polygon, bounds))
                    continue;

                var cell = new AlignmentResult();
                cell.Extent = bounds;
                cell.Kind = kind;
                cells.Add(cell);
            }

            x += size;
        }

        // Points are placed after the grid is complete, so every kept cell has a point before
        // CountInside and ScalePoints read it.
        foreach (var cell in cells) {
            PlacePoint(cell, polygon);
        }

        return cells;
    }


    /// <summary>
    /// Checks if the cell and the polygon share any point.
    /// </summary>
    private bool Intersects(Polyline2 polygon, Envelope3 bounds) {
        return bounds.Points.Any(p => p.IsWithin(polygon, false)) || polygon.Points.Any(p => p.IsWithin(bounds));
    }


    /// <summary>
    /// Checks if the cell lies completely inside the polygon.
    /// </summary>
    private bool IsInside(Polyline2 polygon, Envelope3 bounds) {
        // A polygon vertex inside the cell means the edge cuts into it, so the cell is not counted
        // as inside even when all four corners are.
        return bounds.Points.All(p => p.IsWithin(polygon, false)) && !polygon.Points.Any(p => p.IsWithin(bounds));
    }


    /// <summary>
    /// Checks if the cell lies on the edge of the polygon.
    /// </summary>
    private bool CrossesBoundary(Polyline2 polygon, Envelope3 bounds) {
        var touches = false;
        var outside = false;

        // First test: some polygon vertex touches the cell while another lies outside it.
        foreach (var point in polygon.Points) {
            if (point.Touches(bounds))
                touches = true;
            else if (!point.IsWithin(bounds))
                outside = true;
        }

        if (touches & outside)
            return true;

        touches = false;
        outside = false;

        // Second test over the cell corners: a corner accepted by IsWithin with true counts as
        // touching, one rejected by IsWithin with false as outside, and both must occur.
        foreach (var point in bounds.Points) {
            if (point.IsWithin(polygon, true))
                touches = true;
            else if (!point.IsWithin(polygon, false))
                outside = true;
        }

        return touches & outside;
    }


    /// <summary>
    /// Splits the extent into a regular grid of cells.
    /// </summary>
    private List<AlignmentResult> CreateGridCells(Envelope3 extent, long count) {
        var randomness = source.Randomness;
        var cells = new List<AlignmentResult>((int)count);
        var divisions = Math.Floor(Math.Sqrt(count));
        if (divisions * divisions < count)
            divisions++;

        var tolerance = source.Tolerance;

        // The single cell is marked Boundary so CreatePoint keeps its point inside the extent.
        if (divisions == 1d) {
            var single = new AlignmentResult();
            single.Extent = extent;
            single.Kind = CompressionKind.Boundary;
            cells.Add(single);
            return cells;
        }

        var shrink = 1d - randomness;
        // Unlike the polygon grid, cells here are rectangles, with the extent cut into divisions
        // columns and rows.
        var width = (extent.XMax - extent.XMin) / divisions;
        var height = (extent.YMax - extent.YMin) / divisions;
        var x = extent.XMin;
        var xMax = extent.XMax;

        while (x < xMax && Math.Abs(xMax - x) > tolerance) {
            for (double y = extent.YMin, yMax = extent.YMax; y < yMax && Math.Abs(yMax - y) > tolerance; y += height) {
                var left = x;
                var bottom = y;
                var right = x + width;
                var top = y + height;
                var centerX = (left + right) / 2d;
                var centerY = (bottom + top) / 2d;
                left += (centerX - left) * shrink;
                right -= (right - centerX) * shrink;
                bottom += (centerY - bottom) * shrink;
                top -= (top - centerY) * shrink;

                var cell = new AlignmentResult();
                cell.Extent = new Envelope3(left, right, bottom, top);
                // Every cell lies within the extent, so CreatePoint draws freely inside it.
                cell.Kind = CompressionKind.Inside;
                cells.Add(cell);
            }

            x += width;
        }

        return cells;
    }
}
