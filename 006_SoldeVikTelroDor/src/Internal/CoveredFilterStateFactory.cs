namespace SoldeVik.TelroDor.Internal
{
    internal static class CoveredFilterStateFactory
    {
        public static FeatureGenerator2.CoveredFilterState Create() => new FeatureGenerator2.CoveredFilterState();
    }
}
