/*
 * A record read back from the native engine's output with a flag.
 */
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal interface IFlagSerializable
    {
        void Deserialize(BinaryReader reader, bool flagged);
    }
}
