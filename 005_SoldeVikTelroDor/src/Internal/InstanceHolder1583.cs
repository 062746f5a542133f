namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a domain's original name.
/// </summary>
internal static class InstanceHolder1583
{
    public static void epcb(DomainDefinition domain, string name) => domain.OriginalName = name;
}
