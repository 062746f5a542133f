namespace SoldeVik.TelroDor.Internal;

internal static class SyncRootFactory
{
    public static object erg() => new object();
}
