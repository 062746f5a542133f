namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes the GPX feature's delegate cache.
/// </summary>
internal static class DelegateCacheFactory5
{
    public static GpxFeatureBase.DelegateCache fijs() => new GpxFeatureBase.DelegateCache();
}
