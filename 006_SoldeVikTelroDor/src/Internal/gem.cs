using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class gem
    {
        public static PolygonShape zee(BinaryReader reader) => reader.ReadIndexedTable();
    }
}
