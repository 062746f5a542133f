/*
 * Contract for writing a value of type T to a BinaryWriter and reading one back.
 */
using System.IO;

namespace SoldeVik.Algorithms.Core.Geometry.Base.Serialization
{
    internal interface IBinarySerializer<T>
    {
        void Serialize(BinaryWriter binaryWriter, T obj);

        T Deserialize(BinaryReader binaryReader);
    }
}
