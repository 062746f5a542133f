namespace SoldeVik.TelroDor.Internal;

internal static class IndexOfHelper
{
    public static int IndexOf(string text, string value, int start) => text.IndexOf(value, start);
}
