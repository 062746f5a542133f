namespace SoldeVik.TelroDor.Internal;

internal static class RecordSerializer
{
    public static string Get(RecordBase record) => record.SecondaryText;
}
