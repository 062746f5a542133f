namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the service locator.
/// </summary>
internal static class SelfInstanceHolder081
{
    public static ServiceLocator2 fbsu() => new ServiceLocator2();
}
