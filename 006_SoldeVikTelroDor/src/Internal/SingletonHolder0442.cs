namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0442
    {
        public static void rst(SegmentNode node, EnvelopeBounds bounds) => node.Owner = bounds;
    }
}
