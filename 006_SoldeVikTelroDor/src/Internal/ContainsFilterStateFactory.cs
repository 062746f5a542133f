namespace SoldeVik.TelroDor.Internal
{
    internal static class ContainsFilterStateFactory
    {
        public static FeatureGenerator2.ContainsFilterState Create() => new FeatureGenerator2.ContainsFilterState();
    }
}
