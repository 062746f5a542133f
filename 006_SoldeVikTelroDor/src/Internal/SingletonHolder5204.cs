namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5204
    {
        public static void SetCallback(Codec codec, ExportFormat format, Codec.HandleCallback callback) => codec.SetCallback(format, callback);

        public static void xwy(Codec codec, ExportFormat format, Codec.HandleCallback callback) => codec.SetCallback(format, callback);
    }
}
