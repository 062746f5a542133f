namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2184
    {
        public static Part wzs(Point start, Point end, Point center, Presence orientation, double radius) => new ArcSegmentData(start, end, center, orientation, radius);
    }
}
