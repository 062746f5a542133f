namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder072
{
    public static bool eiai(SyncOptions options) => options.Overwrite;
}
