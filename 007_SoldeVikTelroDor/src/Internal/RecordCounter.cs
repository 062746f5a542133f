namespace SoldeVik.TelroDor.Internal;

internal static class RecordCounter
{
    public static int Count(RecordBase record) => record.ActivationCount;
}
