namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5214
    {
        public static int Process(Codec codec, byte[] data, ExportFormat format, Codec.CodecContext context) => codec.Apply(data, format, context);

        public static int xxa(Codec codec, byte[] data, ExportFormat format, Codec.CodecContext context) => codec.Apply(data, format, context);
    }
}
