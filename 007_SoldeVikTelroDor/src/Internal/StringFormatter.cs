namespace SoldeVik.TelroDor.Internal;

internal static class StringFormatter
{
    public static string Concat(string first, string second, string third) => string.Concat(first, second, third);
}
