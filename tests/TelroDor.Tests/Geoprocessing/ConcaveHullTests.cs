using NetTopologySuite.IO;
using SoldeVik.TelroDor.Geoprocessing.Tools.ConcaveHull;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class ConcaveHullTests
    {
        // The script toolbox hands the tool one JSON point a row with the row's group attributes, then reads the group's hull.
        [Fact]
        public void Hull_of_a_grid_of_points_is_its_square()
        {
            var tool = new ConcaveHull(new ConcaveHullProps
            {
                Extent = "{\"xmin\":0,\"ymin\":0,\"xmax\":4,\"ymax\":4}",
                GeometryType = "Point"
            }, new NeverCanceled());
            for (int x = 0; x <= 4; x++)
                for (int y = 0; y <= 4; y++)
                    tool.Process("{\"x\":" + x + ",\"y\":" + y + "}", new object[] { 1 });
            var hull = new WKBReader().Read(tool.GetResultWKB(true));

            Assert.Equal(16.0, hull.Area, 6);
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
