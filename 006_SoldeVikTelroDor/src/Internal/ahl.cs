namespace SoldeVik.TelroDor.Internal
{
    internal static class ahl
    {
        public static string njt(string text, int startIndex, int length) => text.Substring(startIndex, length);
    }
}
