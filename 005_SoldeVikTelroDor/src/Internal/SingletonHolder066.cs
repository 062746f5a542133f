namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder066
{
    public static string ehzw(FieldSyncJob job) => job.OutputName;
}
