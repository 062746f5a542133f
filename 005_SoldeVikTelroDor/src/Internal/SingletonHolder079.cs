namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder079
{
    public static bool eiaw(SyncOptions options) => options.SkipInvalid;
}
