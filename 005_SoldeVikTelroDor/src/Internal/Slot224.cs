namespace SoldeVik.TelroDor.Internal;

internal static class Slot224
{
    public static string Append(string text, string suffix) => string.Concat(text, suffix);
}
