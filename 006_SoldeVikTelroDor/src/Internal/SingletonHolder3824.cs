namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3824
    {
        public static RenderFlags xmi() => new RenderFlags();
    }
}
