namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4304
    {
        public static void xqa(SerializerOptions options, int value) => options.Scale = value;
    }
}
