namespace SoldeVik.TelroDor.Internal
{
    internal static class fsh
    {
        public static byte[] yfu(Codec codec, ExportFormat format, byte[] data, Codec.CodecContext context) => codec.Query(format, data, context);
    }
}
