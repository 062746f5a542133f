using SoldeVik.Algorithms.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Serializer : IBinaryCodec<MapPoint2>
    {
        public void Write(System.IO.BinaryWriter writer, MapPoint2 value)
        {
            writer.Write(value.X);
            writer.Write(value.Y);
        }

        public MapPoint2 Read(System.IO.BinaryWriter writer)
        {
            return null;
        }
    }
}
