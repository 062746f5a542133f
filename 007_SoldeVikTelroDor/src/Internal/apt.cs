namespace SoldeVik.TelroDor.Internal;

internal static class apt
{
    public static string gfe(string separator, string[] values) => string.Join(separator, values);
}
