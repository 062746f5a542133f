namespace SoldeVik.TelroDor.Internal;

internal static class FieldAssigner
{
    public static void Assign(RecordBase record, string text) => record.SecondaryText = text;
}
