namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1452
    {
        public static bool Invoke(string text) => string.IsNullOrEmpty(text);
    }
}
