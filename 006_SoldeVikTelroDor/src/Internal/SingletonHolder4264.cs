namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4264
    {
        public static void xps(SerializerOptions options, Envelope2 extent) => options.Source = extent;
    }
}
