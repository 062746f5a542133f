namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0524
    {
        public static int wmy(string text, char value, int startIndex) => text.IndexOf(value, startIndex);
    }
}
