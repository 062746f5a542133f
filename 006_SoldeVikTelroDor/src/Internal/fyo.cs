using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fyo
    {
        public static void ysi(BinaryWriter writer, byte[] data) => writer.Write(data);
    }
}
