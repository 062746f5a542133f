namespace SoldeVik.TelroDor.Internal
{
    internal static class fsq
    {
        public static Part ygm(Point center, double radius, Presence orientation) => new ArcSegmentData(center, radius, orientation);
    }
}
