namespace SoldeVik.TelroDor.Internal
{
    internal static class FeatureParentAccessor
    {
        public static KmlFeature GetParent(KmlFeature feature) => feature.Parent;
    }
}
