using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2744
    {
        public static double xea(BinaryReader reader) => reader.ReadDouble();

        public static double ReadDouble(BinaryReader reader) => reader.ReadDouble();
    }
}
