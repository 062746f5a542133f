namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3954
    {
        public static GeometryCodec4 xni(ProgressNotifier notifier) => new GeometryCodec4(notifier);
    }
}
