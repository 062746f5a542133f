namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4284
    {
        public static void xpw(SerializerOptions options, int value) => options.Precision = value;
    }
}
