namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3814
    {
        public static FeatureCodec xmg(ProgressNotifier notifier) => new FeatureCodec(notifier);
    }
}
