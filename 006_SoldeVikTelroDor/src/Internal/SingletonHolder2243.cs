namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2243
    {
        public static string vkq(NamedValue2 item) => item.Name;
    }
}
