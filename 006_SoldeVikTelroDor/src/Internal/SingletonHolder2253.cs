namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2253
    {
        public static string vks(NamedValue2 item) => item.DisplayName;
    }
}
