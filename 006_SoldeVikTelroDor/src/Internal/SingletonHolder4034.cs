namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4034
    {
        public static GeometryConverter xny(ProgressNotifier notifier) => new GeometryConverter(notifier);
    }
}
