using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class RecordBodyReader
    {
        public static void ReadBody(GeometryRecord record, BinaryReader reader, int count) => record.Deserialize(reader, count);
    }
}
