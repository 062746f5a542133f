namespace SoldeVik.TelroDor.Internal
{
    internal static class BlockCodec
    {
        public static byte[] xxm(Codec codec, byte[] data, ExportFormat format, Codec.CodecContext context) => codec.Query(format, data, context);
    }
}
