using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ByteUtil
    {
        public static MemoryStream ToStream(byte[] bytes) => new MemoryStream(bytes);

    }
}
