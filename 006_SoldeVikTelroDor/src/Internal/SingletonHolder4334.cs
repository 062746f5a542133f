namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4334
    {
        public static void xqg(ItemSerializer serializer, SerializerOptions options) => serializer.SetOptions(options);
    }
}
