namespace SoldeVik.TelroDor.Internal
{
    internal static class CodecRegistry
    {
        public static void Release(Codec codec) => codec.Dispose();

        public static void xxi(Codec codec) => codec.Dispose();
    }
}
