using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0952
    {
        public static int rwr(BinaryReader reader) => reader.ReadInt32();
    }
}
