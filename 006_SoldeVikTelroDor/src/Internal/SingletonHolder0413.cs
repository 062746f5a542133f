namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0413
    {
        public static void AddFeature(XmlEntryContainer container, KmlFeature feature) => container.Add(feature);
    }
}
