namespace SoldeVik.TelroDor.Internal;

internal static class TextBytes
{
    public static long emc(string text) => long.Parse(text);
}
