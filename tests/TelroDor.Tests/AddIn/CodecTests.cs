using System.Linq;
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

        [Fact]
        public void Point_codec_reads_back_the_point_it_wrote()
        {
            var codec = new Serializer();
            using var stream = new System.IO.MemoryStream();
            codec.Write(new System.IO.BinaryWriter(stream), P(1.5, -2));
            stream.Position = 0;

            var point = codec.Read(new System.IO.BinaryReader(stream));

            Assert.Equal((1.5, -2.0), (point.X, point.Y));
        }

        [Fact]
        public void Cluster_writer_takes_a_lazily_produced_sequence()
        {
            using var clusters = new GeometryExporter();
            clusters.SetGeometries(new[] { P(0, 0), P(1, 0), P(50, 50), P(51, 50) }.Select(p => p));

            Assert.Equal(0, clusters.WriteHeader(4, 1, new Envelope3(0, 51, 0, 50)));
            Assert.Equal(new[] { 0, 0, 1, 1 }, clusters.GetResultIds());
        }
    }
}
