namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4834
    {
        public static FeatureBlockSource xuc(ProgressNotifier notifier) => new FeatureBlockSource(notifier);
    }
}
