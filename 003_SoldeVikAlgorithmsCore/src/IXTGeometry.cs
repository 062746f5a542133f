/*
 * Two contracts for geometries that write themselves to a BinaryWriter and fill themselves from a
 * BinaryReader, the second taking a useDensify flag.
 */
using System.IO;

namespace SoldeVik.Algorithms.Core
{
    public interface IXTGeometry
    {
        void Serialize(BinaryWriter binaryWriter);
        void Deserialize(BinaryReader binaryReader, int count);
        void DeserializePath(BinaryReader binaryReader, int count);
        void DeserializePoint(BinaryReader binaryReader);
        void DeserializePolygon(BinaryReader binaryReader);
    }

    public interface IXTGeometry2
    {
        void Deserialize(BinaryReader binaryReader, bool useDensify);
    }
}
