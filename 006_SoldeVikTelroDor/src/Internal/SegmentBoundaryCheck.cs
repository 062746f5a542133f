namespace SoldeVik.TelroDor.Internal
{
    internal static class SegmentBoundaryCheck
    {
        public static bool IsInside(Point point, PolylineGeometry polyline, bool excludeBoundary) => point.IsInside(polyline, excludeBoundary);
    }
}
