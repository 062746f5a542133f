namespace SoldeVik.TelroDor.Internal;

internal static class RecordNameProvider
{
    public static string Get(RecordBase record) => record.PrimaryText;
}
