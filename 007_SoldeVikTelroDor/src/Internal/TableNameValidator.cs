namespace SoldeVik.TelroDor.Internal;

internal static class TableNameValidator
{
    public static bool IsNullOrEmpty(string text) => string.IsNullOrEmpty(text);


}
