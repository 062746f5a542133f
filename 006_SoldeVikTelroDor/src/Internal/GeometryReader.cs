using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryReader
    {
        public static PolylineGeometry Read(BinaryReader reader) => reader.ReadZgFromValues();

        public static NativeGeometry GetGeometry(CurveSettings settings) => settings.Target;
    }
}
