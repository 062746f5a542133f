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
    }
}
