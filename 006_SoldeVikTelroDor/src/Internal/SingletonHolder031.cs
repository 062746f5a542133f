namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder031
    {
        // The feature's extended data holds plain named values.
        public static bool HasExtendedData(KmlFeature feature) => feature.HasMaxZoom;
    }
}
