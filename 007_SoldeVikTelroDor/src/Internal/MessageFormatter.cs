namespace SoldeVik.TelroDor.Internal;

internal static class MessageFormatter
{
    public static string Format(string format, object value) => string.Format(format, value);
}
