namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4864
    {
        public static void xui(FeatureBlockSource source, Envelope2 extent) => source.SetHeader(extent);
    }
}
