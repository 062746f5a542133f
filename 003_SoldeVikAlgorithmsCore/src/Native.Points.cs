/*
 * Point work: a grid of values from valued points (solver 4) and a tour through points (solver 6).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Triangulate;

namespace SoldeVik.Algorithms.Core
{
    public sealed partial class Native
    {
        private const int TileRows = 256;
        private const double TourClusterFlexibility = 1;

        /// <summary>
        /// Header: type, point count, power, columns, rows, flags (8 the extent follows, 32 linear
        /// approximation, 64 linear interpolation), extent. Input: a point and its value. Result:
        /// tiles of whole rows, bottom row first: Int32 width, height, column and row offset, then
        /// the Float32 cell values row by row. A cell takes the inverse-distance weighted mean of
        /// all values; with 32 the least-squares plane through them; with 64 (inside the
        /// triangulation) the plane through the triangle around it.
        /// </summary>
        private void GridFromPoints(BinaryReader h)
        {
            h.ReadInt64();
            h.ReadInt64();
            var power = h.ReadInt64();
            var columns = (int)h.ReadInt64();
            var rows = (int)h.ReadInt64();
            var flags = h.ReadInt64();
            var points = Records().Select(r => (c: ReadXY(r), z: r.ReadDouble())).ToList();
            var extent = (flags & 8) != 0 ? ReadExtent(h) : new Envelope(points.Select(p => p.c).ToArray());
            var heights = new Dictionary<Coordinate, double>();
            foreach (var p in points)
                heights.TryAdd(p.c, p.z);
            var tin = (flags & 64) != 0 && heights.Count >= 3 ? Subdivision(heights.Keys.ToList()) : null;
            double mx = points.Average(p => p.c.X), my = points.Average(p => p.c.Y), mz = points.Average(p => p.z);
            double sxx = points.Sum(p => (p.c.X - mx) * (p.c.X - mx)), syy = points.Sum(p => (p.c.Y - my) * (p.c.Y - my));
            double sxy = points.Sum(p => (p.c.X - mx) * (p.c.Y - my)), sxz = points.Sum(p => (p.c.X - mx) * (p.z - mz)), syz = points.Sum(p => (p.c.Y - my) * (p.z - mz));
            var det = sxx * syy - sxy * sxy;
            double bx = det == 0 ? 0 : (sxz * syy - syz * sxy) / det, by = det == 0 ? 0 : (syz * sxx - sxz * sxy) / det;

            double Value(Coordinate c)
            {
                var triangle = tin == null ? null : TriangleAt(tin, c);
                if (triangle != null && !triangle.Any(tin.IsFrameVertex))
                    return InterpolationUtilities.InterpolateZByTriangle(
                        triangle.Select(v => new Point3D { X = v.Coordinate.X, Y = v.Coordinate.Y, Z = heights[v.Coordinate] }).ToList(), new Point2D { X = c.X, Y = c.Y });
                if ((flags & 32) != 0)
                    return mz + bx * (c.X - mx) + by * (c.Y - my);
                double sum = 0, weights = 0;
                foreach (var p in points)
                {
                    var d = p.c.Distance(c);
                    if (d == 0)
                        return p.z;
                    var weight = Math.Pow(d, -(power > 0 ? power : 2));
                    sum += weight * p.z;
                    weights += weight;
                }

                return sum / weights;
            }

            double width = extent.Width / columns, height = extent.Height / rows;
            for (var y = 0; y < rows; y += TileRows)
            {
                Progress(100 * y / rows);
                var tileRows = Math.Min(TileRows, rows - y);
                var row0 = y;
                Emit(w =>
                {
                    w.Write(columns);
                    w.Write(tileRows);
                    w.Write(0);
                    w.Write(row0);
                    for (var row = 0; row < tileRows; row++)
                        for (var column = 0; column < columns; column++)
                            w.Write((float)Value(new Coordinate(extent.MinX + (column + 0.5) * width, extent.MinY + (row0 + row + 0.5) * height)));
                });
            }
        }

        /// <summary>
        /// Header: point count, flags (128 closed, 256 clusters allowed). Input: points. Result:
        /// one polyline whose parts visit the points in a short order (nearest neighbour, then
        /// 2-opt), one part per cluster of two places or more; a closed part returns to its first point.
        /// </summary>
        private void Tour(BinaryReader h)
        {
            h.ReadInt64();
            var flags = h.ReadInt64();
            var closed = (flags & 128) != 0;
            var points = ReadPoints();
            var sites = points.Distinct().ToList();
            var index = sites.Select((c, i) => (c, i)).ToDictionary(t => t.c, t => t.i);
            var groups = (flags & 256) != 0 ? Clusters(sites, TourClusterFlexibility) : new int[sites.Count];
            var parts = points.GroupBy(p => groups[index[p]]).Where(g => g.Distinct().Count() > 1).Select(g => Tour(g.ToList(), closed)).ToList();
            if (parts.Count > 0)
                Emit(w => WriteLines(w, parts));
        }

        private Coordinate[] Tour(List<Coordinate> points, bool closed)
        {
            var n = points.Count;
            var tour = new List<int> { 0 };
            var free = new HashSet<int>(Enumerable.Range(1, n - 1));
            while (free.Count > 0)
            {
                var last = points[tour[tour.Count - 1]];
                var next = free.MinBy(i => points[i].Distance(last));
                tour.Add(next);
                free.Remove(next);
            }

            var t = tour.ToArray();
            double D(int a, int b) => points[t[a]].Distance(points[t[b]]);
            for (var improved = true; improved;)
            {
                Progress(0);
                improved = false;
                for (var i = closed ? 0 : -1; i < n - 1; i++)
                {
                    for (var j = i + 1; j < n; j++)
                    {
                        // Reversing t[i+1..j] swaps the edges (i, i+1) and (j, j+1) for (i, j) and (i+1, j+1); an open line's start (i = -1) may turn round too.
                        var after = j + 1 < n ? j + 1 : closed ? 0 : -1;
                        var change = (i < 0 ? 0 : D(i, j) - D(i, i + 1)) + (after < 0 ? 0 : D(i + 1, after) - D(j, after));
                        if (change < -1e-12)
                        {
                            Array.Reverse(t, i + 1, j - i);
                            improved = true;
                        }
                    }
                }
            }

            return t.Append(t[0]).Take(closed ? n + 1 : n).Select(i => points[i]).ToArray();
        }
    }
}
