namespace SoldeVik.TelroDor.Internal
{
    internal static class fsn
    {
        public static void ygg(PolylineGeometry polyline, Point[] ring) => polyline.AddRing(ring);
    }
}
