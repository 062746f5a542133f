namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2114
    {
        public static LineSegmentData wze() => new LineSegmentData();
    }
}
