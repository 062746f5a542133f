namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of the edit operation that writes a worksheet's edits back into its table.
/// </summary>
internal static class GroupNameProvider
{
    public static string GetOperationName() => Properties.Resources.SavingEdits;
}
