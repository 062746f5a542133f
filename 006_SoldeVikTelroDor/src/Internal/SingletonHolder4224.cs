namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4224
    {
        public static void xpk(SerializerOptions options, bool value) => options.IsCompressed = value;
    }
}
