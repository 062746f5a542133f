using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using SoldeVik.TelroDor.Geoprocessing.Tools.ConvexHull;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class ConvexHullTests
    {
        private static byte[] Point(double x, double y) => new WKBWriter().Write(new GeometryFactory().CreatePoint(new Coordinate(x, y)));

        // The script toolbox hands the tool one WKB geometry a row with the row's group attributes, then reads the group's hull.
        [Fact]
        public void Hull_of_a_group_of_points_is_the_polygon_around_them()
        {
            var tool = new ConvexHull(new ConvexHullProps(), new NeverCanceled());
            foreach (var (x, y) in new[] { (0.0, 0.0), (4.0, 0.0), (2.0, 1.0), (4.0, 4.0), (0.0, 4.0) })
                tool.Process(Point(x, y), new object[] { 1 });

            var hull = new WKBReader().Read(tool.GetResultWKB(true));

            Assert.Equal(16.0, hull.Area, 6);
        }

        // A group of no rows gives no hull.
        [Fact]
        public void No_rows_give_no_hull()
        {
            Assert.Null(new ConvexHull(new ConvexHullProps(), new NeverCanceled()).GetResultWKB(true));
        }
    }
}
