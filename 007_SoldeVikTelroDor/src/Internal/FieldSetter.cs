namespace SoldeVik.TelroDor.Internal;

internal static class FieldSetter
{
    public static void Set(RecordBase record, string text) => record.PrimaryText = text;
}
