using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0912
    {
        public static byte[] rwj(MemoryStream stream) => stream.ToArray();
    }
}
