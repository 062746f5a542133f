namespace SoldeVik.TelroDor.Internal
{
    internal static class fsr
    {
        public static Part ygo(Point start, Point end) => new LineSegmentData(start, end);
    }
}
