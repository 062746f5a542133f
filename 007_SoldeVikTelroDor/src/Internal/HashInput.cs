namespace SoldeVik.TelroDor.Internal;

internal static class HashInput
{

    public static string Compute(string text, string suffix) => string.Concat(text, suffix);
}
