namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4324
    {
        public static void xqe(SerializerOptions options, int value) => options.Mode = value;
    }
}
