namespace SoldeVik.TelroDor.Internal
{
    internal static class QuoteWrapper
    {
        public static string nmj(string first, string second, string third) => string.Concat(first, second, third);
    }
}
