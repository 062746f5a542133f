using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryWriter
    {
        public static void ygq(BinaryWriter writer, Point point)
        {
            writer.Write(point.X);
            writer.Write(point.Y);
        }
    }
}
