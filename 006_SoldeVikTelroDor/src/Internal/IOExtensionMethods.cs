namespace SoldeVik.TelroDor.Internal
{
    internal static class IOExtensionMethods
    {
        public static PolylineGeometry ToPolyline(byte[] data) => PolylineGeometry.FromBytes(data);
    }
}
