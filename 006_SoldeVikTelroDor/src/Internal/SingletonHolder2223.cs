namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2223
    {
        public static void vkm(NamedValue2 item, string value) => item.DisplayName = value;
    }
}
