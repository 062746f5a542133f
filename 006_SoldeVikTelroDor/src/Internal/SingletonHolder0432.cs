namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0432
    {
        public static SegmentNode rsr() => new SegmentNode();
    }
}
