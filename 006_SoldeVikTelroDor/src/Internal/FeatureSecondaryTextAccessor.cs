namespace SoldeVik.TelroDor.Internal
{
    internal static class FeatureSecondaryTextAccessor
    {
        public static string GetText(KmlFeature feature) => feature.Name;
    }
}
