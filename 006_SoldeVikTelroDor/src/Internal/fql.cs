using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fql
    {
        public static BinaryWriter ycc(Stream stream) => new BinaryWriter(stream);
    }
}
