using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.Algorithms.Core;
using SoldeVik.Algorithms.Core.Geometry;
using SoldeVik.Algorithms.Core.Tools.FindClusters;
using SoldeVik.Algorithms.Core.Tools.MST;
using SoldeVik.Algorithms.Core.Tools.Polygon2CenterLines;
using SoldeVik.Algorithms.Core.Tools.PolygonFromPoints;
using SoldeVik.Algorithms.Core.Tools.PolygonsFromPolylines;
using SoldeVik.Algorithms.Core.Tools.PolylineFromPoints;
using SoldeVik.Algorithms.Core.Tools.PolylineToComponents;
using SoldeVik.Algorithms.Core.Tools.RandomSamplingPoints;
using SoldeVik.Algorithms.Core.Tools.SquareOffPolygons;
using Xunit;

namespace TelroDor.Tests.Algorithms
{
    /// <summary>
    /// The algorithm classes of 003, each on a tiny input with a known answer.
    /// </summary>
    public class WrapperTests
    {
        internal static Point[] Pts(params double[] xy) =>
            Enumerable.Range(0, xy.Length / 2).Select(i => new Point(xy[2 * i], xy[2 * i + 1])).ToArray();

        internal static double Length(Polyline line) =>
            line.Parts.SelectMany(p => p).Sum(s => Math.Sqrt(Math.Pow(s.EndPoint.X - s.StartPoint.X, 2) + Math.Pow(s.EndPoint.Y - s.StartPoint.Y, 2)));

        [Fact]
        public void SquareOffMakesRightAngles()
        {
            var algorithm = new SquareOffPolygonsAlgorithm();
            algorithm.Initialize(new SquareOffPolygonsParameters { XYTolerance = 0.001, MaxDelta = 0.2 });
            var ring = algorithm.Process(new Polygon(Pts(0, 0, 0, 2, 4, 2.1, 4, 0, 0, 0))).PartPoints[0];
            for (var i = 1; i < ring.Length - 1; i++)
            {
                double ax = ring[i - 1].X - ring[i].X, ay = ring[i - 1].Y - ring[i].Y, bx = ring[i + 1].X - ring[i].X, by = ring[i + 1].Y - ring[i].Y;
                Assert.Equal(0, (ax * bx + ay * by) / Math.Sqrt((ax * ax + ay * ay) * (bx * bx + by * by)), 6);
            }
        }

        [Fact]
        public void SquareOffTurnsAHoleOntoTheOuterRingsDirections()
        {
            var algorithm = new SquareOffPolygonsAlgorithm();
            algorithm.Initialize(new SquareOffPolygonsParameters { XYTolerance = 0.001, MaxDelta = 0.2 });
            double c = Math.Cos(0.05), s = Math.Sin(0.05); // the hole is turned 0.05 clockwise, across the wrap from the outer ring's direction 0
            var hole = Pts(3, 3, 7, 3, 7, 7, 3, 7, 3, 3).Select(p => new Point(5 + (p.X - 5) * c + (p.Y - 5) * s, 5 - (p.X - 5) * s + (p.Y - 5) * c)).ToArray();
            var ring = algorithm.Process(new Polygon(new[] { Pts(0, 0, 0, 10, 10, 10, 10, 0, 0, 0), hole })).PartPoints[1];
            Assert.Equal(ring[0].Y, ring[1].Y, 6);
        }

        [Fact]
        public void SquareOffDropsASpike()
        {
            var algorithm = new SquareOffPolygonsAlgorithm();
            algorithm.Initialize(new SquareOffPolygonsParameters { XYTolerance = 0.001, MaxDelta = 0.2 });
            var ring = algorithm.Process(new Polygon(Pts(0, 0, 0, 2, 3, 2, 4, 1, 4, 0, 2, 0, 2, -1, 2, 0, 0, 0))).PartPoints[0];
            Assert.DoesNotContain(ring, p => p.Y < -0.5);
        }

        [Fact]
        public void MinimumSpanningTreeJoinsThePointsByTheShortestEdges()
        {
            using var mst = new MinimumSpanningTree();
            mst.AddGeometries(Pts(0, 0, 1, 0, 3, 0, 3, 1));
            Assert.Equal(0, mst.Process(4, new Envelope(0, 3, 0, 1)));
            var tree = mst.GetResultGeometry();
            Assert.Equal(3, tree.PartCount);
            Assert.Equal(4, Length(tree), 9);
        }

        [Fact]
        public void SpanningTreeAndClustersTakeALazilyProducedSequence()
        {
            using var mst = new MinimumSpanningTree();
            mst.AddGeometries(Pts(0, 0, 1, 0, 3, 0, 3, 1).Select(p => p));
            Assert.Equal(0, mst.Process(4, new Envelope(0, 3, 0, 1)));
            Assert.Equal(4, Length(mst.GetResultGeometry()), 9);

            using var clusters = new FindClusters();
            clusters.AddGeometries(Pts(0, 0, 1, 0, 50, 50, 51, 50).Select(p => p));
            Assert.Equal(0, clusters.Process(4, 1, new Envelope(0, 51, 0, 50)));
            Assert.Equal(new[] { 0, 0, 1, 1 }, clusters.GetClustersIDs());
        }

        [Theory]
        [InlineData(new double[] { 0, 0, 1, 0, 0, 1, 50, 50, 51, 50, 50, 51 }, new[] { 0, 0, 0, 1, 1, 1 })]
        [InlineData(new double[] { 0, 0, 0.1, 0, 0.2, 0, 0.3, 0, 0.4, 0, 0.5, 0, 0.6, 0, 0.7, 0 }, new[] { 0, 0, 0, 0, 0, 0, 0, 0 })] // evenly spaced, whatever the rounding of the spacing
        public void FindClustersSeparatesDistantGroups(double[] xy, int[] ids)
        {
            using var clusters = new FindClusters();
            clusters.AddGeometries(Pts(xy));
            Assert.Equal(0, clusters.Process(ids.Length, 1, new Envelope(0, 51, 0, 51)));
            Assert.Equal(ids, clusters.GetClustersIDs());
        }

        [Fact]
        public void PolylineFromPointsVisitsThePointsInOrderPerCluster()
        {
            using var algorithm = new PolylineFromPointsAlgorithm();
            algorithm.Initialize(new PolylineFromPointsParameters { AllowClusters = true });
            algorithm.SetPointsCount(6);
            algorithm.AddGeometries(Pts(1, 0, 0, 0, 2, 0, 101, 0, 100, 0, 102, 0)); // each cluster given from its middle point: the line isn't held to start there
            Assert.True(algorithm.Process());
            var line = algorithm.GetResult().Single();
            Assert.Equal(2, line.PartCount);
            Assert.Equal(4, Length(line), 9);
        }

        [Fact]
        public void PolygonFromPointsClosesTheTour()
        {
            using var algorithm = new PolygonFromPointsAlgorithm();
            algorithm.Initialize(new PolygonFromPointsParameters());
            algorithm.SetPointsCount(4);
            algorithm.AddGeometries(Pts(0, 0, 1, 1, 1, 0, 0, 1));
            Assert.True(algorithm.Process());
            Assert.Equal(1, algorithm.GetResult().Single().GetArea(), 9);
        }

        [Fact]
        public void PolygonFromPointsMakesNoRingOfALonePoint()
        {
            using var algorithm = new PolygonFromPointsAlgorithm();
            algorithm.Initialize(new PolygonFromPointsParameters { AllowClusters = true });
            algorithm.AddGeometries(Pts(0, 0, 1, 1, 1, 0, 0, 1, 100, 100)); // the far point is a cluster of its own
            Assert.True(algorithm.Process());
            Assert.Equal(1, algorithm.GetResult().Single().PartCount);
        }

        [Fact]
        public void PolygonsFromPolylinesClosesARingOfLines()
        {
            using var algorithm = new PolygonsFromPolylinesAlgorithm();
            algorithm.Initialize(new PolygonsFromPolylinesParameters { Tolerance = 0.01, Extent = new Envelope(0, 2, 0, 2), SegmentCount = 4 });
            algorithm.AddGeometries(new[] { Pts(0, 0, 2, 0), Pts(2, 0, 2, 2), Pts(2, 2, 0, 2.005), Pts(0, 2, 0, 0) }.Select(p => new Polyline(p)));
            Assert.True(algorithm.Process());
            Assert.Equal(4, algorithm.GetResult().Single().GetArea(), 1);
        }

        [Fact]
        public void CenterLinesRunAlongTheMiddleOfAStrip()
        {
            using var algorithm = new Polygon2CenterLinesAlgorithm();
            var lines = algorithm.Process(new Polygon(Pts(0, 0, 0, 2, 10, 2, 10, 0, 0, 0)));
            Assert.All(lines.Points, p => Assert.Equal(1, p.Y, 6));
            Assert.InRange(Length(lines), 7.5, 8.5);
        }

        private sealed record Box(XtRectangle Rectangle) : IHasRectangle;

        [Fact]
        public void QuadTreeFindsAnItemInANodeTooSmallToSplit()
        {
            var tree = new QuadTree<Box>(new XtRectangle(0, 0, 100, 100), 0.001);
            var item = new Box(new XtRectangle(30, 30, 30.1, 30.1));
            tree.Insert(item);
            Assert.Same(item, tree.Query(new XtRectangle(30, 30, 30.3, 30.3)).Single());
        }

        [Fact]
        public void PolylineToComponentsGroupsTouchingParts()
        {
            using var algorithm = new PolylineToComponentsAlgorithm();
            var polyline = new Polyline(new[] { Pts(0, 0, 1, 0), Pts(5, 5, 6, 6), Pts(1, 0, 1, 1) });
            Assert.Equal(new[] { 0, 1, 0 }, algorithm.Process(polyline));
        }

        [Theory]
        [InlineData(RandomizationType.PSEUDO_RANDOM)]
        [InlineData(RandomizationType.QUASI_RANDOM)]
        public void RandomPointsFallInsideThePolygon(RandomizationType type)
        {
            var triangle = new Polygon(Pts(0, 0, 0, 10, 10, 0, 0, 0));
            var generator = new PointsGeneratorFactory(type).GetPointsGenerator(7);
            generator.Initialize(new RandomPointsGeneratorParameters
            {
                Geometry = triangle, ConstrainingExtent = new Envelope(0, 10, 0, 10), PointNumberValue = 20, RandomizationLevel = 0.5, Tolerance = 0.001
            });
            var points = generator.Generate().ToList();
            Assert.InRange(points.Count, 1, 20);
            Assert.All(points, p => Assert.True(p.IsInside(triangle, false)));
        }

        [Fact]
        public void QuasiRandomPointsInAnExtentMayTakeAnyTile()
        {
            // 3 points in 4 tiles, each point a tile's centre (level 0): over a few seeds every centre is taken, the last tile's too.
            var centres = new HashSet<(double, double)>();
            for (var seed = 1; seed <= 10; seed++)
            {
                var generator = new PointsGeneratorFactory(RandomizationType.QUASI_RANDOM).GetPointsGenerator(seed);
                generator.Initialize(new RandomPointsGeneratorParameters { ConstrainingExtent = new Envelope(0, 2, 0, 2), PointNumberValue = 3, Tolerance = 0.001 });
                centres.UnionWith(generator.Generate().Select(p => (p.X, p.Y)));
            }

            Assert.Equal(new[] { (0.5, 0.5), (0.5, 1.5), (1.5, 0.5), (1.5, 1.5) }, centres.OrderBy(c => c));
        }

        [Fact]
        public void CancellingSquareOffGivesNoResult()
        {
            var algorithm = new SquareOffPolygonsAlgorithm(percents => false);
            algorithm.Initialize(new SquareOffPolygonsParameters { XYTolerance = 0.001, MaxDelta = 0.2 });
            Assert.Null(algorithm.Process(new Polygon(Pts(0, 0, 0, 2, 4, 2.1, 4, 0, 0, 0))));
        }

        [Fact]
        public void CancellingThroughTheProgressorFailsTheRun()
        {
            using var line = new PolylineFromPointsAlgorithm(percents => false);
            line.Initialize(new PolylineFromPointsParameters());
            line.AddGeometries(Pts(0, 0, 1, 0, 2, 0));
            Assert.False(line.Process());
            Assert.Null(line.GetResultGeometry());
            using var components = new PolylineToComponentsAlgorithm(percents => false);
            Assert.Null(components.Process(new Polyline(Pts(0, 0, 1, 0))));
        }
    }
}
