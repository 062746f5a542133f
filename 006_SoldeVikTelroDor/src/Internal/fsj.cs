using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fsj
    {
        public static int[] yfy(BinaryReader reader) => reader.ReadIntArray();
    }
}
