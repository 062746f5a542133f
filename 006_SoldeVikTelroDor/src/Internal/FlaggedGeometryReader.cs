using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FlaggedGeometryReader
    {
        public static PolylineGeometry Read(BinaryReader reader) => reader.ReadFlaggedZg();
    }
}
