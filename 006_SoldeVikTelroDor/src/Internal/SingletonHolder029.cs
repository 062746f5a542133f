namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder029
    {
        // The feature's extended data holds schema data.
        public static bool HasSchemaData(KmlFeature feature) => feature.HasMinZoom;
    }
}
