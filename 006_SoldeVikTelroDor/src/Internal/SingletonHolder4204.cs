namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4204
    {
        public static void xpg(SerializerOptions options, long value) => options.Timestamp = value;
    }
}
