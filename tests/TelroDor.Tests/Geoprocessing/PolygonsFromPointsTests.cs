using NetTopologySuite.IO;
using SoldeVik.TelroDor.Geoprocessing.Tools.PolygonsFromPoints;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class PolygonsFromPointsTests
    {
        // Unordered points of a group are toured into one ring; a point within the tolerance of a kept one is dropped.
        [Fact]
        public void Unordered_corners_make_the_square()
        {
            var tool = new PolygonsFromPoints(new PolygonsFromPointsProps { XYTolerance = 0.01 }, new NeverCanceled());
            foreach (var (x, y) in new[] { (0.0, 0.0), (4.0, 4.0), (4.0, 0.0), (0.0, 4.0), (4.001, 4.0) })
                tool.Process("{\"x\":" + x + ",\"y\":" + y + "}", new object[] { "A" });
            var polygon = new WKBReader().Read(tool.GetResultWKB(true));

            Assert.Equal(16.0, polygon.Area, 6);
            Assert.Equal(5, polygon.NumPoints);
        }

        // A cancelled polygonizer hands back no ring: the group gives an empty polygon; a group of no points gives none.
        [Fact]
        public void A_cancelled_group_gives_an_empty_polygon_and_no_points_none()
        {
            var tool = new PolygonsFromPoints(new PolygonsFromPointsProps { XYTolerance = 0.01 }, new AlwaysCanceled());
            foreach (var (x, y) in new[] { (0.0, 0.0), (4.0, 4.0), (4.0, 0.0), (0.0, 4.0) })
                tool.Process("{\"x\":" + x + ",\"y\":" + y + "}", new object[] { "A" });

            Assert.True(new WKBReader().Read(tool.GetResultWKB(true)).IsEmpty);
            Assert.Null(new PolygonsFromPoints(new PolygonsFromPointsProps(), new NeverCanceled()).GetResultWKB(true));
        }
    }
}
