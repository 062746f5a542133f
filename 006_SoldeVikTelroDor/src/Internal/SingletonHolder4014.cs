namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4014
    {
        public static bool xnu(GeometryCodec4 codec) => codec.TryWrite();
    }
}
