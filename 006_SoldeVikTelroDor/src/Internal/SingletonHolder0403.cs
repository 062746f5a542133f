namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0403
    {
        public static void SetParent(KmlFeature feature, KmlFeature parent) => feature.Parent = parent;
    }
}
