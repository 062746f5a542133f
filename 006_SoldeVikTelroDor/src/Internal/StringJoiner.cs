namespace SoldeVik.TelroDor.Internal
{
    internal static class StringJoiner
    {
        public static string Concat(string first, string second) => string.Concat(first, second);
        public static string Join(string first, string second) => string.Concat(first, second);
    }
}
