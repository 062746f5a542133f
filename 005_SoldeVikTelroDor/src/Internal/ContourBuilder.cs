using System;
using System.Collections.Generic;
using ArcGIS.Core.Data.Raster;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Traces the contour lines of one raster band (marching squares over the cell centres).
/// Each level gives its lines as point groups in grid units: X is the column, Y the row counted
/// from the bottom row, both from the centre of the lower-left cell. Empty cells (null or NaN)
/// break the lines around them.
/// </summary>
internal sealed class ContourBuilder
{
    private readonly Raster _raster;
    private readonly int _bandIndex;
    private readonly double _baseLevel;
    private readonly double _interval;
    private readonly List<(double, PointGroupList)> _levels = new List<(double, PointGroupList)>();

    public ContourBuilder(Raster raster, int bandIndex, double baseLevel, double interval)
    {
        _raster = raster;
        _bandIndex = bandIndex;
        _baseLevel = baseLevel;
        _interval = interval;
    }

    /// <summary>Factor applied to the cell values before the levels are traced.</summary>
    public double ZFactor { get; set; } = 1d;

    /// <summary>Number of corner-cutting passes applied to each traced line; 0 leaves the lines as traced.</summary>
    public int Smoothing { get; set; }

    public double MaxValue { get; private set; } = double.NaN;

    public int LevelCount => _levels.Count;

    public IEnumerable<(double, PointGroupList)> Levels => _levels;

    public void Build(ICancelTracker ct)
    {
        if (!(_interval > 0d))
            throw new ArgumentOutOfRangeException(nameof(_interval), _interval, "The contour interval must be positive.");

        int width = _raster.GetWidth();
        int height = _raster.GetHeight();
        var values = new double[width, height];
        double min = double.PositiveInfinity, max = double.NegativeInfinity;
        for (int row = 0; row < height; row++)
        {
            ct.ThrowIfCancellationRequested();
            for (int column = 0; column < width; column++)
            {
                object pixel = _raster.GetPixelValue(_bandIndex, column, row);
                double value = pixel == null || Convert.IsDBNull(pixel) ? double.NaN : Convert.ToDouble(pixel) * ZFactor;
                values[column, height - 1 - row] = value;
                if (!double.IsNaN(value))
                {
                    min = Math.Min(min, value);
                    max = Math.Max(max, value);
                }
            }
        }

        _levels.Clear();
        if (double.IsInfinity(min))
            return;
        MaxValue = max;

        long first = (long)Math.Ceiling((min - _baseLevel) / _interval);
        long last = (long)Math.Floor((max - _baseLevel) / _interval);
        for (long k = first; k <= last; k++)
        {
            ct.ThrowIfCancellationRequested();
            double level = _baseLevel + k * _interval;
            _levels.Add((level, Trace(values, width, height, level)));
        }
    }

    private PointGroupList Trace(double[,] values, int width, int height, double level)
    {
        var segments = new List<(ScaledPoint, ScaledPoint)>();
        for (int y = 0; y + 1 < height; y++)
        {
            for (int x = 0; x + 1 < width; x++)
            {
                double v00 = values[x, y], v10 = values[x + 1, y], v11 = values[x + 1, y + 1], v01 = values[x, y + 1];
                if (double.IsNaN(v00) || double.IsNaN(v10) || double.IsNaN(v11) || double.IsNaN(v01))
                    continue;

                int index = (v00 >= level ? 1 : 0) | (v10 >= level ? 2 : 0) | (v11 >= level ? 4 : 0) | (v01 >= level ? 8 : 0);
                if (index == 0 || index == 15)
                    continue;

                // crossings on the bottom, right, top and left edges, each computed from its lower corner
                ScaledPoint bottom = Cross(x, y, v00, x + 1, y, v10, level);
                ScaledPoint right = Cross(x + 1, y, v10, x + 1, y + 1, v11, level);
                ScaledPoint top = Cross(x, y + 1, v01, x + 1, y + 1, v11, level);
                ScaledPoint left = Cross(x, y, v00, x, y + 1, v01, level);
                bool centreAbove = (v00 + v10 + v11 + v01) / 4d >= level;

                switch (index)
                {
                    case 1: case 14: segments.Add((left, bottom)); break;
                    case 2: case 13: segments.Add((bottom, right)); break;
                    case 3: case 12: segments.Add((left, right)); break;
                    case 4: case 11: segments.Add((right, top)); break;
                    case 6: case 9: segments.Add((bottom, top)); break;
                    case 7: case 8: segments.Add((left, top)); break;
                    case 5:
                        if (centreAbove) { segments.Add((left, top)); segments.Add((bottom, right)); }
                        else { segments.Add((left, bottom)); segments.Add((right, top)); }
                        break;
                    case 10:
                        if (centreAbove) { segments.Add((left, bottom)); segments.Add((right, top)); }
                        else { segments.Add((left, top)); segments.Add((bottom, right)); }
                        break;
                }
            }
        }
        return Join(segments);
    }

    private static ScaledPoint Cross(int x0, int y0, double v0, int x1, int y1, double v1, double level)
    {
        double t = v1 == v0 ? 0.5d : (level - v0) / (v1 - v0);
        t = Math.Max(0d, Math.Min(1d, t));
        return new ScaledPoint(x0 + t * (x1 - x0), y0 + t * (y1 - y0));
    }

    /// <summary>Chains the segments that share end points into lines; a line that comes back to its start is closed.</summary>
    private PointGroupList Join(List<(ScaledPoint, ScaledPoint)> segments)
    {
        var comparer = new ScaledPointComparer();
        var ends = new Dictionary<ScaledPoint, List<int>>(comparer);
        for (int i = 0; i < segments.Count; i++)
        {
            Link(ends, segments[i].Item1, i);
            Link(ends, segments[i].Item2, i);
        }

        var used = new bool[segments.Count];
        var groups = new PointGroupList();
        for (int i = 0; i < segments.Count; i++)
        {
            if (used[i] || comparer.Equals(segments[i].Item1, segments[i].Item2))
                continue;
            used[i] = true;
            var line = new LinkedList<ScaledPoint>();
            line.AddLast(segments[i].Item1);
            line.AddLast(segments[i].Item2);
            Extend(line, ends, segments, used, true);
            Extend(line, ends, segments, used, false);

            var group = new PointGroup();
            group.AddRange(Smooth(new List<ScaledPoint>(line)));
            groups.Add(group);
        }
        return groups;
    }

    private static void Link(Dictionary<ScaledPoint, List<int>> ends, ScaledPoint point, int segment)
    {
        if (!ends.TryGetValue(point, out var list))
            ends[point] = list = new List<int>();
        list.Add(segment);
    }

    private static void Extend(LinkedList<ScaledPoint> line, Dictionary<ScaledPoint, List<int>> ends,
        List<(ScaledPoint, ScaledPoint)> segments, bool[] used, bool forward)
    {
        while (true)
        {
            ScaledPoint tip = forward ? line.Last.Value : line.First.Value;
            int next = -1;
            foreach (int candidate in ends[tip])
            {
                if (!used[candidate]) { next = candidate; break; }
            }
            if (next < 0)
                return;
            used[next] = true;
            ScaledPoint other = tip.Equals(segments[next].Item1) ? segments[next].Item2 : segments[next].Item1;
            if (forward) line.AddLast(other); else line.AddFirst(other);
        }
    }

    private List<ScaledPoint> Smooth(List<ScaledPoint> points)
    {
        for (int pass = 0; pass < Smoothing && points.Count > 2; pass++)
        {
            bool closed = points[0].Equals(points[points.Count - 1]);
            var smoothed = new List<ScaledPoint>();
            if (!closed)
                smoothed.Add(points[0]);
            for (int i = 0; i + 1 < points.Count; i++)
            {
                ScaledPoint a = points[i], b = points[i + 1];
                smoothed.Add(new ScaledPoint(0.75 * a.X + 0.25 * b.X, 0.75 * a.Y + 0.25 * b.Y));
                smoothed.Add(new ScaledPoint(0.25 * a.X + 0.75 * b.X, 0.25 * a.Y + 0.75 * b.Y));
            }
            if (closed)
                smoothed.Add(smoothed[0]);
            else
                smoothed.Add(points[points.Count - 1]);
            points = smoothed;
        }
        return points;
    }
}
