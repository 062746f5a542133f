using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ftp
    {
        public static void yik(BinaryWriter writer, long[] values) => BinaryWriterExtensions2.WriteLongArray(writer, values);
    }
}
