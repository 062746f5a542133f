namespace SoldeVik.TelroDor.Internal
{
    internal static class FeatureTimeAccessor
    {
        public static TimePrimitive GetTime(KmlFeature feature) => feature.Style;
    }
}
