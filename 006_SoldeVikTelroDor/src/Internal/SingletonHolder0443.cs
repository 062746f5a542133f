namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0443
    {
        public static void Attach(XmlEntryContainer container, KmlFeature feature) => container.Owner = feature as IFeatureSet;
    }
}
