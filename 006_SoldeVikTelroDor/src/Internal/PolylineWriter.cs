using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PolylineWriter
    {
        public static void Write(BinaryWriter writer, PolylineGeometry polyline) => writer.WriteSignedCountedItems(polyline);
    }
}
