namespace SoldeVik.TelroDor.Internal
{
    internal static class SingleSourceFactory
    {
        public static IExporter Create(int? seed) => new PolylineGenerator(seed);
    }
}
