namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0502
    {
        public static void rtf(NodeList<SegmentNode> tree, SegmentNode node) => tree.Insert(node);
    }
}
