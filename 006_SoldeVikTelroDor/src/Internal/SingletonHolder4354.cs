namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4354
    {
        public static bool xqk(ItemSerializer serializer) => serializer.TrySerialize();
    }
}
