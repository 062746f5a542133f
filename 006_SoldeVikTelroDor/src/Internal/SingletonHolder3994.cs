namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3994
    {
        public static void xnq(GeometryCodec4 codec, ToolOptions options) => codec.SetOptions(options);
    }
}
