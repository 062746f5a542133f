using System;
using System.Linq;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The conversion tools' geometry builders as their row processors drive them: the host's geometries in, the algorithms
    // library's result back as the host's geometries in the output spatial reference. (Points to polylines / polygons and
    // Split multipart build with classes whose names 006 holds too, so a test can't name them.)
    public class ConversionToolTests
    {
        private static readonly SpatialReference Sr = SpatialReferenceBuilder.CreateSpatialReference(3857);

        private static MapPoint P(double x, double y) => MapPointBuilderEx.CreateMapPoint(x, y, Sr);

        private static Polyline Line(params MapPoint[] points) => PolylineBuilderEx.CreatePolyline(points, Sr);

        [Fact]
        public void Polylines_to_polygons_closes_the_square_two_lines_draw()
        {
            using var clipper = new PolylineClipper(null);
            clipper.Configure(new ToleranceSettings { SpatialReference = Sr, Tolerance = 0.001 });

            Assert.True(clipper.ProcessPolylines(new[] { Line(P(0, 0), P(4, 0), P(4, 4)), Line(P(4, 4), P(0, 4), P(0, 0)) }));
            var polygon = Assert.Single(clipper.EnumeratePolygons());
            Assert.Equal(16, Math.Abs(polygon.Area), 6);
        }
    }
}
