namespace SoldeVik.TelroDor.Internal;

internal static class TableNameValidator
{
    public static bool IsNullOrEmpty(string text) => string.IsNullOrEmpty(text);

    public static bool dwo(string text) => string.IsNullOrEmpty(text);

    public static bool IsEmpty(string text) => string.IsNullOrEmpty(text);
}
