namespace SoldeVik.TelroDor.Internal
{
    internal static class arb
    {
        public static PolygonBuilder ocz(ProgressNotifier notifier) => new PolygonBuilder(notifier);
    }
}
