namespace SoldeVik.TelroDor.Internal
{
    internal static class PolylineAreaReader
    {
        public static double GetArea(PolylineGeometry polyline) => polyline.GetArea();
    }
}
