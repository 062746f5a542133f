namespace SoldeVik.TelroDor.Internal
{
    internal static class aqd
    {
        public static PolylinePolygonBuilder obc(ProgressNotifier notifier) => new PolylinePolygonBuilder(notifier);
    }
}
