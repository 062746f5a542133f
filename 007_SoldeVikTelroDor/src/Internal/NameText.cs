namespace SoldeVik.TelroDor.Internal;

internal static class NameText
{
    public static string Get(object value) => value.ToString();
}
