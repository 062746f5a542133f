namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder073
{
    public static string eiak(SyncOptions options) => options.OutputName;
}
