namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3894
    {
        public static bool xmw(FeatureCodec codec) => codec.TryWrite();
    }
}
