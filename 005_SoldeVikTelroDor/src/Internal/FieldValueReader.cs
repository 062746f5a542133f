namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Raises a parameter's ValueChanged.
/// </summary>
internal static class FieldValueReader
{
    public static void Refresh(ToolParameter2 parameter) => parameter.RaiseValueChanged();
}
