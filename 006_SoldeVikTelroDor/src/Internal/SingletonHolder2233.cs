namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2233
    {
        public static void vko(NamedValue2 item, string value) => item.Value = value;
    }
}
