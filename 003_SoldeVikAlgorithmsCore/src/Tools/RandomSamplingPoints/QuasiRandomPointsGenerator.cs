/*
 * Places a requested number of spread-out points inside a polygon or across an extent. For an
 * extent, a grid of about ceil(sqrt(n)) squared cells is visited in random order without repeats,
 * one point per cell. For a polygon, square cells whose combined area equals the polygon's are
 * laid over the extent, and cells touching the polygon get a point. While too many points lie
 * inside, every point is pushed away from the extent's centre until the inside count falls to the
 * target or below. RandomizationLevel shrinks each cell toward its centre, limiting where its
 * point may fall.
 */
namespace SoldeVik.Algorithms.Core.Tools.RandomSamplingPoints
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Geometry;
    using SoldeVik.Algorithms.Core.Tools.Utilities;

    public class QuasiRandomPointsGenerator : BasePointsGenerator
    {
        #region Constructors

        public QuasiRandomPointsGenerator(int? seed)
            : base(seed) { }

        #endregion

        /// <summary>
        /// Polygon input takes precedence over the extent; any other geometry with no extent yields
        /// an empty sequence.
        /// </summary>
        public override IEnumerable<Point> Generate(CancellationDelegate cancellationDelegate = null)
        {
            Geometry geometry = _parameters.Geometry;
            Envelope envelope = _parameters.ConstrainingExtent;
            long pointNumberValue = _parameters.PointNumberValue;

            if (geometry is Polygon)
            {
                var polygon = (Polygon) geometry;
                // The polygon path also reads ConstrainingExtent, which must be set because it
                // places and moves the cells.
                return GenerateByPolygon(polygon, pointNumberValue * 3, pointNumberValue, cancellationDelegate);
            }
            if (envelope != null)
            {
                return GenerateByEnvelope(envelope, pointNumberValue, cancellationDelegate);
            }
            return Enumerable.Empty<Point>();
        }

        /// <summary>
        /// Lazy: tiles are built on first enumeration. Each cell yields at most one point, picked
        /// in random order, and the delegate gets the percentage done after each point.
        /// </summary>
        public IEnumerable<Point> GenerateByEnvelope(Envelope envelope, long pointNumber, CancellationDelegate cancellationDelegate = null)
        {
            List<Tile> tiles = SpliIntoTiles(envelope, pointNumber);
            var tileIndices = new int[tiles.Count];
            int currentIndex = 0;
            while (currentIndex < pointNumber)
            {
                int tileIndex = GetNextTileIndex(tileIndices);
                // This happens when the grid has fewer cells than points, for instance when the
                // tolerance check skips a last row or column; a fresh grid sized for the points
                // still owed replaces it.
                if (tileIndex < 0)
                {
                    tiles = SpliIntoTiles(envelope, pointNumber - currentIndex);
                    tileIndices = new int[tiles.Count];
                    tileIndex = GetNextTileIndex(tileIndices);
                }
                Point point = GetPoint(tiles[tileIndex], envelope);
                tileIndices[tileIndex]++;
                yield return point;
                currentIndex++;
                // Progress is a percentage of the requested count: 3 points of 12 gives 25.
                var progress = currentIndex * 100d / pointNumber;
                if (cancellationDelegate != null) cancellationDelegate(Convert.ToInt32(progress));
            }
        }

        /// <summary>
        /// Returns nothing for a count of zero. Only tiles whose final point lies inside the
        /// polygon are yielded, and the loop stops once the inside count is at or below the target,
        /// which one pass can overshoot, so the result may hold fewer points than requested.
        /// </summary>
        private IEnumerable<Point> GenerateByPolygon(Polygon polygon, long maxPointNumber, long pointNumber, CancellationDelegate cancellationDelegate = null)
        {
            if (pointNumber == 0)
            {
                yield break;
            }
            Envelope envelope = _parameters.ConstrainingExtent;

            // Split into square tiles.
            List<Tile> tiles = SplitIntoSquareTiles(polygon, pointNumber);
            // Count valid points.
            int count = CountValidPoints(polygon, tiles);

            var centroid = new Point
            {
                X = (envelope.XMin + envelope.XMax) / 2,
                Y = (envelope.YMin + envelope.YMax) / 2
            };
            // Max distance from the centroid to the points of tiles.
            double maxDistance = GetMaxDistance(centroid, tiles);
            // Distance from edge to corner of envelope.
            double height = envelope.YMax - envelope.YMin;
            double width = envelope.XMax - envelope.XMin;
            // Initial step: half the extent's diagonal, minus the farthest point's distance, plus
            // twice the tolerance. For a 6 by 8 extent the half diagonal is 5; with a farthest
            // distance of 4 and tolerance 0.1, delta is 1.2, so the first push scales every
            // distance by 1.3 and the farthest point reaches 5.2.
            double delta = Math.Sqrt((height * height + width * width) / 4) - maxDistance + 2 * _parameters.Tolerance;
            long deltaCount = count - pointNumber;
            int previousCount = count;
            // Coefficient to be used for speeding up the calculations.
            double speedupCoef = 1.1;
            while (count > pointNumber)
            {
                // Each pass starts with more valid points than requested, so deltaCount is
                // positive and the push is outward.
                int sign = Math.Sign(deltaCount);
                Balloon(centroid, tiles, maxDistance, delta, sign);
                count = CountValidPoints(polygon, tiles);
                deltaCount = count - pointNumber;
                if (sign != Math.Sign(deltaCount))
                {
                    delta /= 2;
                }
                // When the count is unchanged, the step grows by speedupCoef, which itself grows
                // 10 percent per stall: two stalls multiply delta by 1.1 then 1.21. Any change
                // shrinks the factor by 10 percent, and a drop below 1, such as 1.1 to 0.99,
                // resets it to 1.1.
                if (previousCount == count)
                {
                    // Did not converge, increase point movements.
                    delta *= speedupCoef;
                    speedupCoef *= 1.1;
                }
                else
                {
                    previousCount = count;
                    speedupCoef *= 0.9;
                    if (speedupCoef < 1)
                    {
                        // If it speeded down a lot suddenly, increase it to some minimal value.
                        speedupCoef = 1.1;
                    }
                }
            }

            foreach (Point point in tiles.Where(x => x.Valid).Select(x => x.Point))
            {
                yield return point;
            }
        }

        /// <summary>
        /// Get random permutated index (supposed that the list is already shuffled).
        /// </summary>
        /// <param name="tileIndices"></param>
        /// <returns></returns>
        private int GetNextTileIndex(int[] tileIndices)
        {
            // Searching from the first unused index narrows the random range, and that index is
            // itself unused, so the retry loop always has an entry to land on. Returns -1 once
            // every entry is non-zero.
            int index = Array.FindIndex(tileIndices, t => t == 0);
            if (index < 0)
            {
                return -1;
            }
            int randomIndex;
            do
            {
                randomIndex = _random.Next(index, tileIndices.Length);
            } while (tileIndices[randomIndex] != 0);
            return randomIndex;
        }

        /// <summary>
        /// With RandomizationLevel 0 the point is the cell centre. Inside cells draw a uniform
        /// point from the cell; Intersect cells redraw until the point lies in the passed envelope,
        /// which for the single-cell grid is the cell itself. Any other state gives null.
        /// </summary>
        private Point GetPoint(Tile tile, Envelope envelope)
        {
            Envelope envelope1 = tile.Envelope;
            double xMin = envelope1.XMin;
            double yMin = envelope1.YMin;
            double xMax = envelope1.XMax;
            double yMax = envelope1.YMax;
            if (_parameters.RandomizationLevel == 0)
            {
                return new Point((xMin + xMax) / 2, (yMin + yMax) / 2);
            }

            switch (tile.State)
            {
                case TileState.Inside:
                    double x = RandomUtils.Rescale(_random.NextDouble(), xMin, xMax);
                    double y = RandomUtils.Rescale(_random.NextDouble(), yMin, yMax);
                    return new Point(x, y);
                case TileState.Intersect:
                    Point point;
                    do
                    {
                        x = RandomUtils.Rescale(_random.NextDouble(), xMin, xMax);
                        y = RandomUtils.Rescale(_random.NextDouble(), yMin, yMax);
                        point = new Point(x, y);
                    } while (!point.IsInside(envelope));
                    return point;
            }
            return null;
        }

        /// <summary>
        /// Same draw as GetPoint, but it stores the point on the tile, and Intersect cells test
        /// against the polygon instead of an envelope.
        /// </summary>
        private Point FillTile(Tile tile, Polygon polygon)
        {
            Envelope envelope = tile.Envelope;
            double xMin = envelope.XMin;
            double yMin = envelope.YMin;
            double xMax = envelope.XMax;
            double yMax = envelope.YMax;
            if (_parameters.RandomizationLevel == 0)
            {
                return tile.Point = new Point((xMin + xMax) / 2, (yMin + yMax) / 2);
            }

            switch (tile.State)
            {
                case TileState.Inside:
                    double x = RandomUtils.Rescale(_random.NextDouble(), xMin, xMax);
                    double y = RandomUtils.Rescale(_random.NextDouble(), yMin, yMax);
                    return tile.Point = new Point(x, y);
                case TileState.Intersect:
                    Point point;
                    do
                    {
                        x = RandomUtils.Rescale(_random.NextDouble(), xMin, xMax);
                        y = RandomUtils.Rescale(_random.NextDouble(), yMin, yMax);
                        point = new Point(x, y);
                    } while (!point.IsInside(polygon, false));
                    return tile.Point = point;
                default:
                    return tile.Point = null;
            }
        }

        /// <summary>
        /// Moves each point along its line from the centroid, out for sign 1 and in for -1, by its
        /// own distance times delta over maxDistance, so spacing scales evenly. A point 5 from the
        /// centre with delta 2 and maxDistance 10 moves 1 unit, to 6 when pushed out.
        /// </summary>
        private static void Balloon(Point centroid, List<Tile> tiles, double maxDistance, double delta, int sign)
        {
            double x, y, deltaY, deltaX, angle, distance;
            foreach (Tile tile in tiles)
            {
                Point point = tile.Point;
                double cx = centroid.X;
                double cy = centroid.Y;
                double tx = point.X;
                double ty = point.Y;
                deltaX = tx - cx;
                deltaY = ty - cy;
                angle = Math.Atan2(deltaY * sign, deltaX * sign);
                distance = Math.Sqrt(deltaX * deltaX + deltaY * deltaY) * (delta / maxDistance);
                x = tx + distance * Math.Cos(angle);
                y = ty + distance * Math.Sin(angle);
                tile.Point = new Point(x, y);
            }
        }

        /// <summary>
        /// Resets every Valid flag before testing, so points that left the polygon are no longer
        /// marked.
        /// </summary>
        private int CountValidPoints(Polygon polygon, List<Tile> tiles)
        {
            int count = 0;
            foreach (Tile tile in tiles)
            {
                tile.Valid = false;
                if (tile.Point.IsInside(polygon, false))
                {
                    count++;
                    tile.Valid = true;
                }
            }
            return count;
        }

        private static double GetMaxDistance(Point centroid, List<Tile> tiles)
        {
            double maxDistance = double.MinValue;
            double cx = centroid.X;
            double cy = centroid.Y;
            foreach (Tile tile in tiles)
            {
                Point point = tile.Point;
                double x = point.X;
                double y = point.Y;
                double deltaX = cx - x;
                double deltaY = cy - y;
                var distance = deltaX * deltaX + deltaY * deltaY;
                if (distance > maxDistance)
                {
                    maxDistance = distance;
                }
            }

            return Math.Sqrt(maxDistance);
        }

        /// <summary>
        /// Cells per side is the ceiling of the count's root, so 20 points gives 5. Each side is
        /// the root of the polygon's area over that number, so area 100 gives side 2 and 25 cells
        /// totalling the polygon's area. The grid starts at the extent's minimum corner, so an
        /// extent larger than the polygon yields extra cells that are filtered below.
        /// </summary>
        private List<Tile> SplitIntoSquareTiles(Polygon polygon, long pointNumber)
        {
            Envelope envelope = _parameters.ConstrainingExtent;
            double randomizationLevel = _parameters.RandomizationLevel;
            double tolerance = _parameters.Tolerance;
            var tiles = new List<Tile>((int) pointNumber);
            double tilesAlongX = Math.Floor(Math.Sqrt(pointNumber));
            if (tilesAlongX * tilesAlongX < pointNumber)
            {
                tilesAlongX++;
            }

            // A single requested point uses the whole extent as one Intersect cell with its point
            // fixed at the centre, bypassing FillTile and the polygon tests.
            if (tilesAlongX == 1)
            {
                // All in one tile
                var tile = new Tile
                    {
                    Envelope = envelope,
                    State = TileState.Intersect,
                    Point = new Point {X = (envelope.XMax + envelope.XMin) / 2, Y = (envelope.YMax + envelope.YMin) / 2}
                    };
                tiles.Add(tile);
                return tiles;
            }

            // With RandomizationLevel 0.5 the factor is 0.5, so cell [0, 2] with middle 1 becomes
            // [0.5, 1.5]; level 0 collapses it to the middle and level 1 keeps it whole.
            double factor = 1 - randomizationLevel;
            double eps = Math.Sqrt(polygon.GetArea()) / tilesAlongX;
            for (double lat = envelope.XMin, maxLat = envelope.XMax; lat < maxLat && Math.Abs(maxLat - lat) > tolerance;
                 lat += eps)
            {
                for (double lon = envelope.YMin, maxLon = envelope.YMax;
                     lon < maxLon && Math.Abs(maxLon - lon) > tolerance;
                     lon += eps)
                {
                    double minLat = lat;
                    double minLon = lon;
                    double maxLat1 = lat + eps;
                    double maxLon1 = lon + eps;
                    double middleLat = (minLat + maxLat1) / 2;
                    double middleLon = (minLon + maxLon1) / 2;

                    // Calculate wide of a random walk, depending on randomizationLevel: 0 - no random walks, 1 - max
                    // random walks (over the whole tile)
                    minLat += (middleLat - minLat) * factor;
                    maxLat1 -= (maxLat1 - middleLat) * factor;
                    minLon += (middleLon - minLon) * factor;
                    maxLon1 -= (maxLon1 - middleLon) * factor;

                    var subTileEnvelope = new Envelope(minLat,
                                                       maxLat1,
                                                       minLon,
                                                       maxLon1);
                    // Cells not touching the polygon are skipped; cells fully inside become
                    // Inside; touching cells that Overlaps rejects are dropped; the rest become
                    // Intersect.
                    if (Intersects(polygon, subTileEnvelope))
                    {
                        TileState state = TileState.Intersect;
                        if (Contains(polygon, subTileEnvelope))
                        {
                            state = TileState.Inside;
                        }
                        else if (!Overlaps(polygon, subTileEnvelope))
                        {
                            continue;
                        }
                        var tile = new Tile
                            {
                            Envelope = subTileEnvelope,
                            State = state
                            };
                        tiles.Add(tile);
                    }
                }
            }

            foreach (Tile tile in tiles)
            {
                FillTile(tile, polygon);
            }

            return tiles;
        }

        /// <summary>
        /// True when any point of the envelope lies in the polygon or any polygon vertex lies in
        /// the envelope.
        /// </summary>
        private bool Intersects(Polygon polygon, Envelope envelope)
        {
            return envelope.Points.Any(p => p.IsInside(polygon, false)) || polygon.Points.Any(p => p.IsInside(envelope));
        }

        private bool Contains(Polygon polygon, Envelope envelope)
        {
            return envelope.Points.All(p => p.IsInside(polygon, false)) && !polygon.Points.Any(p => p.IsInside(envelope));
        }

        /// <summary>
        /// Each flag is set to 1 rather than counted, so a sum above 1 means both an inside and an
        /// outside point were seen. Polygon vertices are tested first; a vertex that is inside but
        /// not strictly inside sets neither flag.
        /// </summary>
        private bool Overlaps(Polygon polygon, Envelope envelope)
        {
            var insideCount = 0;
            var outsideCount = 0;
            foreach (Point point in polygon.Points)
            {
                if (point.IsStrictlyInside(envelope))
                {
                    insideCount = 1;
                }
                else if (!point.IsInside(envelope))
                {
                    outsideCount = 1;
                }
            }
            if (insideCount + outsideCount > 1)
            {
                return true;
            }

            insideCount = 0;
            outsideCount = 0;
            foreach (Point point in envelope.Points)
            {
                if (point.IsInside(polygon, true))
                {
                    insideCount = 1;
                }
                else if (!point.IsInside(polygon, false))
                {
                    outsideCount = 1;
                }
            }
            if (insideCount + outsideCount > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Splits the extent evenly using the same ceiling-of-root cells per side, with steps of
        /// width and height over that number, every cell marked Inside. An extent 10 by 4 with 5
        /// points uses 3 per side, steps of about 3.33 and 1.33, and 9 cells.
        /// </summary>
        private List<Tile> SpliIntoTiles(Envelope envelope, long pointNumber)
        {
            double randomizationLevel = _parameters.RandomizationLevel;
            double tolerance = _parameters.Tolerance;
            var tiles = new List<Tile>((int) pointNumber);
            double tilesAlongX = Math.Floor(Math.Sqrt(pointNumber));
            if (tilesAlongX * tilesAlongX < pointNumber)
            {
                // This point should be also covered to serve the first case (one tile).
                tilesAlongX++;
            }

            if (tilesAlongX == 1)
            {
                // All in one tile
                var tile = new Tile
                {
                    Envelope = envelope,
                    State = TileState.Intersect
                };
                tiles.Add(tile);
                return tiles;
            }

            double factor = 1 - randomizationLevel;
            double stepX = (envelope.XMax - envelope.XMin) / tilesAlongX;
            double stepY = (envelope.YMax - envelope.YMin) / tilesAlongX;

            // The tolerance test stops the loop when the next row or column would start within
            // tolerance of the maximum, avoiding a sliver cell from accumulated floating-point
            // steps.
            for (double lat = envelope.XMin, maxLat = envelope.XMax; lat < maxLat && Math.Abs(maxLat - lat) > tolerance;
                 lat += stepX)
            {
                for (double lon = envelope.YMin, maxLon = envelope.YMax;
                     lon < maxLon && Math.Abs(maxLon - lon) > tolerance;
                     lon += stepY)
                {
                    double minLat = lat;
                    double minLon = lon;
                    double maxLat1 = lat + stepX;
                    double maxLon1 = lon + stepY;
                    double middleLat = (minLat + maxLat1) / 2;
                    double middleLon = (minLon + maxLon1) / 2;

                    // Calculate wide of a random walk, depending on randomizationLevel: 0 - no random walks, 1 - max
                    // random walks (over the whole tile)
                    minLat += (middleLat - minLat) * factor;
                    maxLat1 -= (maxLat1 - middleLat) * factor;
                    minLon += (middleLon - minLon) * factor;
                    maxLon1 -= (maxLon1 - middleLon) * factor;
                    var tile = new Tile
                        {
                        Envelope = new Envelope(minLat, maxLat1, minLon, maxLon1),
                        State = TileState.Inside
                        };
                    tiles.Add(tile);
                }
            }
            return tiles;
        }
    }
}
