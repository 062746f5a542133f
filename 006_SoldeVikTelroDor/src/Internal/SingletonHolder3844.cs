namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3844
    {
        public static void xmm(RenderFlags flags, bool value) => flags.IsPrimary = value;
    }
}
