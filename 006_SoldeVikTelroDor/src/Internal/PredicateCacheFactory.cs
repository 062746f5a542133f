namespace SoldeVik.TelroDor.Internal
{
    internal static class PredicateCacheFactory
    {
        public static FeatureGenerator2.PredicateCache Create() => new FeatureGenerator2.PredicateCache();
    }
}
