/*
 * A record read back from the native engine's output.
 */
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal interface ISerializable
    {
        void Deserialize(BinaryReader reader, int count);

        void DeserializeFooter(BinaryReader reader);
    }
}
