namespace SoldeVik.TelroDor.Internal;

internal static class SubstringHelper
{
    public static string Substring(string text, int start, int length) => text.Substring(start, length);
}
