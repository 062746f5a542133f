namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3864
    {
        public static void xmq(RenderFlags flags, bool value) => flags.IsSecondary = value;
    }
}
