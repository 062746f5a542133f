namespace SoldeVik.TelroDor.Objects;

/// <summary>
/// Hands back the host object a proxy stands for.
/// </summary>
internal static class ProxyHelper
{
    // The cast throws InvalidCastException when the proxy doesn't stand for an object of that type.
    public static TAgpObject GetOrigin<TAgpObject>(IProxy proxy) => ((IProxy<TAgpObject>)proxy).Origin;
}
