using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fyp
    {
        public static PolylineGeometry ysk(BinaryReader reader) => reader.ReadSingleZg();
    }
}
