namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder026
    {
        // The feature carries values typed by its own schema.
        public static bool HasDirectData(KmlFeature feature) => feature.HasChildFeatures;
    }
}
