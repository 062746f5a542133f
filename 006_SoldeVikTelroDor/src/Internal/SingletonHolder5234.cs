namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5234
    {
        public static byte[] Fetch(Codec codec, ExportFormat format, Codec.CodecContext context) => codec.Fetch(format, context);

        public static byte[] xxe(Codec codec, ExportFormat format, Codec.CodecContext context) => codec.Fetch(format, context);
    }
}
