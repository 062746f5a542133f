namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3924
    {
        public static GeometryEncoder xnc(ProgressNotifier notifier) => new GeometryEncoder(notifier);
    }
}
