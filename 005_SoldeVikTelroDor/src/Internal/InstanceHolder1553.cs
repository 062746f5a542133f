namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether a domain is enabled.
/// </summary>
internal static class InstanceHolder1553
{
    public static void epbv(DomainDefinition domain, bool enabled) => domain.IsEnabled = enabled;
}
