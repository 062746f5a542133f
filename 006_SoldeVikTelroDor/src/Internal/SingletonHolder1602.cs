namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1602
    {
        public static string Invoke(string text) => text.Trim();
    }
}
