namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0822
    {
        public static bool rvr(string text, ref int value) => int.TryParse(text, out value);
    }
}
