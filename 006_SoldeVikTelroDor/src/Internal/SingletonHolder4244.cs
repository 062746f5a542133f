namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4244
    {
        public static void xpo(SerializerOptions options, bool value) => options.IsAbsolute = value;
    }
}
