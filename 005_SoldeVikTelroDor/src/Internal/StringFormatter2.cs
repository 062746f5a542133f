namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Formats a text with three values.
/// </summary>
internal static class StringFormatter2
{
    public static string Format(string format, object arg0, object arg1, object arg2) => string.Format(format, arg0, arg1, arg2);
}
