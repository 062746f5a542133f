using System.IO;
using SoldeVik.Algorithms.Core.Geometry;
using SoldeVik.Algorithms.Core.Geometry.Serialization;
using Xunit;

namespace TelroDor.Tests.Algorithms
{
    /// <summary>
    /// The binary serializers of 003's geometries.
    /// </summary>
    public class SerializerTests
    {
        [Fact]
        public void PointSerializerReadsBackThePointItWrote()
        {
            var serializer = new Point2DSerializer();
            using var stream = new MemoryStream();
            serializer.Serialize(new BinaryWriter(stream), new Point(1.5, -2));
            stream.Position = 0;

            var point = serializer.Deserialize(new BinaryReader(stream));

            Assert.Equal((1.5, -2.0), (point.X, point.Y));
        }
    }
}
