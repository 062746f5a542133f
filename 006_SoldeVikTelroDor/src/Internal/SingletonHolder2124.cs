namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2124
    {
        public static void wzg(LineSegmentData segment, Point start) => segment.Start = start;
    }
}
