namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the service locator, creating it when needed.
/// </summary>
internal static class SelfInstanceHolder080
{
    public static ServiceLocator2 fbss() => ServiceLocator2.EnsureInstance();
}
