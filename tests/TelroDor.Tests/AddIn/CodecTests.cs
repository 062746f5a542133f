using System;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The add-in's engine wrappers, as its workers drive them: geometries in, the engine's records read back.
    // In the add-in's geometries Polyline2 is the area (closed rings) and Polygon2 the line.
    public class CodecTests
    {
        private static MapPoint2 P(double x, double y) => new MapPoint2(x, y);

        private static Polyline2 Square(double x0, double y0, double x1, double y1) => new Polyline2(new[] { P(x0, y0), P(x0, y1), P(x1, y1), P(x1, y0) });

        private static double Area(Polyline2 area) => Math.Abs(area.PointParts.Sum(ring => ring.Skip(1).Select((p, i) => ring[i].X * p.Y - p.X * ring[i].Y).Sum() / 2));

        [Fact]
        public void The_width_of_a_long_rectangle_along_its_centre_line_is_its_height()
        {
            using var width = new PolygonAligner3();
            var samples = width.Run(Square(0, 0, 10, 2)).ToList();

            Assert.NotEmpty(samples);
            Assert.All(samples, s => Assert.Equal(2, s.Weight, 0.01));
        }

        [Fact]
        public void A_polygon_through_points_given_out_of_order_is_their_square()
        {
            using var ring = new MaskCodec();
            ring.SetFlags(new FlagState());
            ring.SetMask(4);
            ring.SetSource(new[] { P(0, 0), P(4, 4), P(4, 0), P(0, 4) });

            Assert.True(ring.TrySerialize());
            Assert.Equal(16, Area(ring.GetResult().Single()), 6);
        }

        [Fact]
        public void A_polyline_through_points_visits_them_in_order_along_the_line()
        {
            using var line = new AlignmentSerializer();
            line.SetOptions(new AlignmentFlags());
            line.SetSourceId(4);
            line.SetSource(new[] { P(0, 0), P(3, 0), P(1, 0), P(2, 0) });

            Assert.True(line.TrySerialize());
            Assert.Equal(new double[] { 0, 1, 2, 3 }, line.GetResult().Single().Points.Select(p => p.X));
        }

        [Fact]
        public void Polyline_parts_that_touch_belong_to_one_component()
        {
            using var components = new IndexSerializer();
            var polyline = new Polygon2(new[] { new[] { P(0, 0), P(1, 0) }, new[] { P(5, 5), P(6, 5) }, new[] { P(1, 0), P(2, 0) } });

            Assert.Equal(new[] { 0, 1, 0 }, components.ExportIndices(polyline));
        }
    }
}
