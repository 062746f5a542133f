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

        // No input lines give no polygons, not an empty one.
        [Fact]
        public void No_lines_give_no_polygons()
        {
            var tool = new PolygonsFromPolylines(new PolygonsFromPolylinesProps(), new NeverCanceled());

            Assert.Empty(tool.GetResultWKB(true));
        }
    }
}
