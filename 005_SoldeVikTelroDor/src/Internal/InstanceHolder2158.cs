namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Joins the strings with the separator.
/// </summary>
internal static class InstanceHolder2158
{
    public static string crzy(string separator, string[] values) => string.Join(separator, values);
}
