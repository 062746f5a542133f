using NetTopologySuite.IO;
using SoldeVik.TelroDor.Geoprocessing.Tools.PolygonsFromPolylines;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class PolygonsFromPolylinesTests
    {
        // Two open lines of a group are chained end to end (a connector bridges the gap) into one closed polygon.
        [Fact]
        public void Open_lines_are_chained_into_one_polygon()
        {
            var tool = new PolygonsFromPolylines(new PolygonsFromPolylinesProps { UseOrder = true }, new NeverCanceled());
            tool.Process("{\"paths\":[[[0,0],[4,0],[4,4]]]}", new object[] { "A" });
            tool.Process("{\"paths\":[[[0,4],[0,1]]]}", new object[] { "A" });

            var polygons = tool.GetResultWKB(true);

            Assert.Single(polygons);
            Assert.Equal(16.0, new WKBReader().Read(polygons[0]).Area, 6);
        }

        // The advanced algorithm hands a group's lines to the polygonizer: each closed ring gives its own polygon (a square of 2 by 2);
        // a cancelled run gives none.
        [Fact]
        public void The_polygonizer_gives_a_polygon_per_ring_and_none_when_cancelled()
        {
            foreach (var (tracker, count) in new (SoldeVik.TelroDor.Internal.IGPCancelTracker, int)[] { (new NeverCanceled(), 2), (new AlwaysCanceled(), 0) })
            {
                var tool = new PolygonsFromPolylines(new PolygonsFromPolylinesProps { UseAdvancedAlgorithm = true, XYTolerance = 0.01 }, tracker);
                tool.Process("{\"paths\":[[[0,0],[2,0],[2,2],[0,2],[0,0]]]}", new object[] { "A" });
                tool.Process("{\"paths\":[[[10,0],[12,0],[12,2],[10,2],[10,0]]]}", new object[] { "A" });

                var polygons = tool.GetResultWKB(true);

                Assert.Equal(count, polygons.Length);
                Assert.All(polygons, polygon => Assert.Equal(4.0, new WKBReader().Read(polygon).Area, 6));
            }
        }

        // No input lines give no polygons, not an empty one.
        [Fact]
        public void No_lines_give_no_polygons()
        {
            var tool = new PolygonsFromPolylines(new PolygonsFromPolylinesProps(), new NeverCanceled());

            Assert.Empty(tool.GetResultWKB(true));
        }
    }
}
