namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0452
    {
        public static void rsv(SegmentNode node, int index) => node.Index = index;
    }
}
