namespace SoldeVik.TelroDor.Internal;

internal static class StringBuilderFinisher
{
    public static string elw(object value) => value.ToString();
}
