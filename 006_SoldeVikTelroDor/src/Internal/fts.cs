using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fts
    {
        public static void yiq(BinaryWriter writer, Point point) => EntryWriter.ygq(writer, point);
    }
}
