using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Split multipart's splitter of a polyline (PolylineSplitter2) asks the engine which parts are connected.
    // In the add-in's geometries Polyline2 is the area (closed rings) and Polygon2 the line.
    public class CodecTests
    {
        private static MapPoint2 P(double x, double y) => new MapPoint2(x, y);

        [Fact]
        public void Polyline_parts_that_touch_belong_to_one_component()
        {
            using var components = new IndexSerializer();
            var polyline = new Polygon2(new[] { new[] { P(0, 0), P(1, 0) }, new[] { P(5, 5), P(6, 5) }, new[] { P(1, 0), P(2, 0) } });

            Assert.Equal(new[] { 0, 1, 0 }, components.ExportIndices(polyline));
        }
    }
}
