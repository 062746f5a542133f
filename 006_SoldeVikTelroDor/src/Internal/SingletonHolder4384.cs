namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4384
    {
        public static FeatureSource CreateFeatureSource(ProgressNotifier notifier) => new FeatureSource(notifier);
    }
}
