namespace SoldeVik.TelroDor.Internal;

internal static class ResourceScopes
{
    public static AsyncLock drcg() => new AsyncLock();
}
