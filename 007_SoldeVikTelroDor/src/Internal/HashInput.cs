namespace SoldeVik.TelroDor.Internal;

internal static class HashInput
{
    public static string eju(string text, string suffix) => string.Concat(text, suffix);

    public static string Compute(string text, string suffix) => string.Concat(text, suffix);
}
