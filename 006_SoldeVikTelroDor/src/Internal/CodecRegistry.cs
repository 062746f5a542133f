namespace SoldeVik.TelroDor.Internal
{
    internal static class CodecRegistry
    {
        public static void Release(Codec codec) => codec.Dispose();

    }
}
