using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2774
    {

        public static long ReadInt64(BinaryReader reader) => reader.ReadInt64();

    }
}
