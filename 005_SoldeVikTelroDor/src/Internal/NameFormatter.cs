namespace SoldeVik.TelroDor.Internal;

internal static class NameFormatter
{
    public static string Format(string value) => value.ToLowerInvariant();
}
