namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder514
    {
        public static void AddChild(ContainerNode node, KmlFeature feature) => node.Add(feature);
    }
}
