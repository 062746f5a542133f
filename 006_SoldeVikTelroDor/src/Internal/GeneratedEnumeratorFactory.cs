namespace SoldeVik.TelroDor.Internal
{
    internal static class GeneratedEnumeratorFactory
    {
        public static FeatureGenerator2.GeneratedFeatureEnumerator Create(int state) => new FeatureGenerator2.GeneratedFeatureEnumerator(state);
    }
}
