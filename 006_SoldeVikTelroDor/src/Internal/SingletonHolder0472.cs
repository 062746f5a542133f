namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0472
    {
        public static NodeList<SegmentNode> rsz(EnvelopeBounds bounds, double tolerance) => new NodeList<SegmentNode>(bounds, tolerance);
    }
}
