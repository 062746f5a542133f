namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5184
    {
        public static GeometryBlockSource xwu(ProgressNotifier notifier) => new GeometryBlockSource(notifier);
    }
}
