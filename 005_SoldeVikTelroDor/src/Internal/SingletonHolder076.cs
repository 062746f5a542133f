namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder076
{
    public static Distance eiaq(SyncOptions options) => options.Mapping;
}
