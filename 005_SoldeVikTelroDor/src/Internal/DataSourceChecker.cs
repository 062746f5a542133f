namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether an input parameter is set to use the selected rows.
/// </summary>
internal static class DataSourceChecker
{
    public static bool HasSelection(SourceItemList parameter) => parameter.UseSelection;
}
