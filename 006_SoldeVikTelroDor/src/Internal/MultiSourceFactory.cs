namespace SoldeVik.TelroDor.Internal
{
    internal static class MultiSourceFactory
    {
        public static IExporter Create(int? seed) => new FeatureGenerator2(seed);
    }
}
