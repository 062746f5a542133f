namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3874
    {
        public static void xms(FeatureCodec codec, RenderFlags flags) => codec.SetRenderFlags(flags);
    }
}
