/*
 * Writes a point as two doubles, X then Y, and reads them back in the same left-to-right order. Z
 * is neither written nor restored, so it comes back as 0.
 */
using System.IO;
using SoldeVik.Algorithms.Core.Geometry.Base.Serialization;

namespace SoldeVik.Algorithms.Core.Geometry.Serialization
{
    public sealed class Point2DSerializer : IBinarySerializer<Point>
    {
        public void Serialize(BinaryWriter binaryWriter, Point point)
        {
            binaryWriter.Write(point.X);
            binaryWriter.Write(point.Y);
        }

        public Point Deserialize(BinaryReader binaryReader)
        {
            return new Point(binaryReader.ReadDouble(), binaryReader.ReadDouble());
        }
    }
}
