namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2213
    {
        public static void vkk(NamedValue2 item, string value) => item.Name = value;
    }
}
