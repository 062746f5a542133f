namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder378
{
    public const string RowDescriptionFormat = "Row {0}";
}
