using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ToleranceGeometryReader
    {
        // A reply to a request with a tolerance: its rings come back reversed, read as the feature records read them.
        public static PolylineGeometry Read(BinaryReader reader) => reader.ReadZgWithIndices();
    }
}
