using NetTopologySuite.IO;
using SoldeVik.TelroDor.Geoprocessing.Tools.ConcaveHull;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class ConcaveHullTests
    {
        // The script toolbox hands the tool one JSON point a row with the row's group attributes, then reads the group's hull.
        // With the default cut-off (1.1: 10^-1.1 of the longest Delaunay edge) and holes allowed, a ring of points keeps its empty middle out.
        [Fact]
        public void Hull_of_a_ring_of_points_leaves_its_middle_out()
        {
            var tool = new ConcaveHull(new ConcaveHullProps
            {
                Extent = "{\"xmin\":0,\"ymin\":0,\"xmax\":31,\"ymax\":31}",
                GeometryType = "Point",
                HolesAllowed = true
            }, new NeverCanceled());
            for (int x = 0; x <= 31; x++)
                for (int y = 0; y <= 31; y++)
                    if (x <= 1 || x >= 30 || y <= 1 || y >= 30)
                        tool.Process("{\"x\":" + x + ",\"y\":" + y + "}", new object[] { 1 });
            var hull = new WKBReader().Read(tool.GetResultWKB(true));

            Assert.InRange(hull.Area, 120.0, 130.0); // the band of width 1 around the empty middle, not the square (961)
        }

        // Each attribute group gets its own hull: a U of points, then a square far from it.
        [Fact]
        public void Each_group_gets_its_own_hull()
        {
            var tool = new ConcaveHull(new ConcaveHullProps
            {
                Extent = "{\"xmin\":0,\"ymin\":0,\"xmax\":24,\"ymax\":4}",
                GeometryType = "Point"
            }, new NeverCanceled());
            foreach (var (x, y) in new[] { (0, 0), (0, 2), (0, 4), (1, 0), (2, 0), (3, 0), (4, 0), (4, 2), (4, 4) })
                tool.Process("{\"x\":" + x + ",\"y\":" + y + "}", new object[] { 1 });
            foreach (var (x, y) in new[] { (20, 0), (24, 0), (24, 4), (20, 4) })
                tool.Process("{\"x\":" + x + ",\"y\":" + y + "}", new object[] { 2 });
            var square = new WKBReader().Read(tool.GetResultWKB(true));

            Assert.Equal(16.0, square.Area, 6);
            Assert.Equal(20.0, square.EnvelopeInternal.MinX);
        }
    }
}
