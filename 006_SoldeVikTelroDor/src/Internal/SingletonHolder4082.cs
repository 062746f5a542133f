using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4082
    {
        public static BinaryReader CreateReader(Stream stream) => new BinaryReader(stream);

        public static BinaryReader suu(Stream stream) => new BinaryReader(stream);
    }
}
