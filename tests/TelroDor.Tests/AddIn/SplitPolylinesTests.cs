using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Split polylines' splitters as SplitPolylineCursor picks them by method: each piece a polyline, their lengths in order.
    public class SplitPolylinesTests
    {
        private static readonly SpatialReference Sr = SpatialReferenceBuilder.CreateSpatialReference(3857);

        private static Polyline Line(params (double X, double Y)[] points) =>
            PolylineBuilderEx.CreatePolyline(points.Select(p => MapPointBuilderEx.CreateMapPoint(p.X, p.Y, Sr)), Sr);

        private static string Lengths(PolylineSplitterBase splitter, Polyline line) =>
            string.Join(" ", splitter.EnumerateSplits(line, null).Cast<Polyline>().Select(piece => Math.Round(piece.Length, 6)));

        [Fact]
        public void Into_equal_segments_cuts_a_line_into_the_count_asked()
        {
            Assert.Equal("3 3 3", Lengths(new PolylineResampler(3), Line((0, 0), (9, 0))));
        }

        [Fact]
        public void At_direction_changes_cuts_at_the_corner_and_keeps_straight_runs_whole()
        {
            Assert.Equal("10 5", Lengths(new DirectionChangeSplitter(ChangeDirectionMethod.Any), Line((0, 0), (5, 0), (10, 0), (10, 5))));
        }

        // The point comparer the direction-change splitter compares vertices with: a point within the tolerance is found in a hash set.
        [Fact]
        public void Point_comparer_finds_a_point_within_the_tolerance_in_a_hash_set()
        {
            var points = new HashSet<MapPoint>(new MapPointComparer(0.01)) { MapPointBuilderEx.CreateMapPoint(1, 1, Sr) };
            Assert.True(points.Contains(MapPointBuilderEx.CreateMapPoint(1.001, 1, Sr)));
        }
    }
}
