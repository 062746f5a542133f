namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder032
    {
        public static string ooy(NamedValue2 item) => item.Value;
    }
}
