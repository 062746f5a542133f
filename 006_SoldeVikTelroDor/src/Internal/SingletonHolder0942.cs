using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0942
    {
        public static void rwp(BinaryWriter writer, int value) => writer.Write(value);
    }
}
