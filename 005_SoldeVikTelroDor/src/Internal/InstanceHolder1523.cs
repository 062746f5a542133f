namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a domain's description.
/// </summary>
internal static class InstanceHolder1523
{
    public static void epbp(DomainDefinition domain, string description) => domain.Description = description;
}
