using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fsp
    {
        public static Point ygk(BinaryReader reader) => reader.ReadPair();
    }
}
