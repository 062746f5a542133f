namespace SoldeVik.TelroDor.Internal;

internal static class StringBuilderFinisher
{
    public static string elw(object value) => value.ToString();

    public static string Invoke(object value) => value?.ToString();

    public static string Finish(string text) => text.ToString();
}
