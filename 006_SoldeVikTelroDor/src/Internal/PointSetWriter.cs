using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PointSetWriter
    {
        public static void Write(BinaryWriter writer, PointSet points) => writer.WriteItemArray(points);
    }
}
