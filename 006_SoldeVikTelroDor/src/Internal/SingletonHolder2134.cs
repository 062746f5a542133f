namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2134
    {
        public static void wzi(LineSegmentData segment, Point end) => segment.End = end;
    }
}
