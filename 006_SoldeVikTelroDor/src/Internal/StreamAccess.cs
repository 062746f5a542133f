using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class StreamAccess
    {
        public static Stream xxk(BinaryWriter writer) => writer.BaseStream;
    }
}
