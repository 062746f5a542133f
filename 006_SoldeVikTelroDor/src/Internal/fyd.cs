using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fyd
    {
        public static Point[][] yrm(BinaryReader reader) => reader.ReadJaggedZfArray();
    }
}
